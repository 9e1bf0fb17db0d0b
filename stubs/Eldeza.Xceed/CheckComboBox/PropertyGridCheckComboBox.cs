// Stands in for PropertyGridCheckComboBox of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Xceed.Wpf.Toolkit.CheckComboBox.Implementation
{
    /// <summary>
    /// The property grid's check combo box: the checked items' texts are put in the order the
    /// <see cref="ItemSorter"/> gives.
    /// </summary>
    public class PropertyGridCheckComboBox : CheckComboBox
    {
        public Func<ConstantList<object>, IEnumerable<object>>? ItemSorter { get; set; }

        protected override IEnumerable<object> OrderSelectedTexts(IReadOnlyList<object> selectedTexts) =>
            ItemSorter is null ? selectedTexts : ItemSorter(ConstantList.CreateBuilder(selectedTexts).MoveToConstant());
    }
}
