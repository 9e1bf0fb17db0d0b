// Stands in for IntegerUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits an integer with a <see cref="IntegerUpDown"/>.
    /// </summary>
    public class IntegerUpDownEditor : UpDownEditor<IntegerUpDown, int?>
    {
    }
}
