// Stands in for SingleUpDown of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation
{
    /// <summary>
    /// Input of a single-precision number.
    /// </summary>
    public class SingleUpDown : UpDownBase<float?>
    {
    }
}
