// Stands in for DecimalUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a decimal number with a <see cref="DecimalUpDown"/>.
    /// </summary>
    public class DecimalUpDownEditor : UpDownEditor<DecimalUpDown, decimal?>
    {
    }
}
