using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Read-only text of an optional date: the short date of the binding culture, empty when not set.
    /// </summary>
    public sealed class NullableWrapperOfDateTimeToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is NullableWrapperOfStruct<DateTime> wrapper ? wrapper.Value?.ToString("d", culture) ?? string.Empty : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
