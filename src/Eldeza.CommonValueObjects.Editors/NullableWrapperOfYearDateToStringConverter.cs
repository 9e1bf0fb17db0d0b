using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Read-only text of an optional year (yyyy), empty when not set.
    /// </summary>
    public sealed class NullableWrapperOfYearDateToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is NullableWrapperOfStruct<YearDate> wrapper ? wrapper.Value?.ToString() ?? string.Empty : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
