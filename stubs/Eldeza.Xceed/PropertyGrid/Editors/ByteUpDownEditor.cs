// Stands in for ByteUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a byte with a <see cref="ByteUpDown"/>.
    /// </summary>
    public class ByteUpDownEditor : UpDownEditor<ByteUpDown, byte?>
    {
    }
}
