// Stands in for DoubleUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a double-precision number with a <see cref="DoubleUpDown"/>.
    /// </summary>
    public class DoubleUpDownEditor : UpDownEditor<DoubleUpDown, double?>
    {
    }
}
