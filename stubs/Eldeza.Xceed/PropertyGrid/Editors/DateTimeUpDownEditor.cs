// Stands in for DateTimeUpDownEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using Eldeza.Xceed.Wpf.Toolkit.NumericUpDown.Implementation;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// Edits a date and time with a <see cref="DateTimeUpDown"/>.
    /// </summary>
    public class DateTimeUpDownEditor : UpDownEditor<DateTimeUpDown, DateTime?>
    {
    }
}
