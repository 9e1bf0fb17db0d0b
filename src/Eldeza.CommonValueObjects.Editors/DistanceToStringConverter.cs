/*
 * One-way tooltip converter that gives a distance in millimeters as a number formatted for the
 * given culture, with no unit.
 */
using System.Globalization;
using System.Windows.Data;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class DistanceToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // The culture is required even when the value is not a Distance; such a value yields
            // null.
            Guard.ThrowIf.Argument.IsNull(culture, nameof(culture));
            object? defaultValue = value is Distance distance ? ValueObjectsAccess.Meter.ValueInMillimeter(distance.Meter).ToString(culture) : null;
            return defaultValue;
        }


        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
