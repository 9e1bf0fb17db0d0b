// Stands in for SingleUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a single-precision number with a <see cref="SingleUpDown"/>.
    /// </summary>
    public class SingleUpDownEditor : UpDownEditor<SingleUpDown, float?>
    {
    }
}
