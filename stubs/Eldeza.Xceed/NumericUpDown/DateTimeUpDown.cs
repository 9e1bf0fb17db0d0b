// Stands in for DateTimeUpDown of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation
{
    /// <summary>
    /// Input of a date and time.
    /// </summary>
    public class DateTimeUpDown : UpDownBase<DateTime?>
    {
    }
}
