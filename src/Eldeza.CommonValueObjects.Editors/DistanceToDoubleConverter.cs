/*
 * Converts between a Distance and a double in millimeters for the numeric up-down control. Values
 * that cannot form a Distance come back as null.
 */
using System.Globalization;
using System.Windows.Data;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors
{
    public sealed class DistanceToDoubleConverter : IValueConverter
	{
		public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			if (value is not Distance distance)
			{
				return null;
			}
            
			double valueInUnit = ValueObjectsAccess.Meter.ValueInMillimeter(distance.Meter);
			return valueInUnit;
		}

		public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
		{
			// Null passes through as null. A double is read as millimeters, so 1500 becomes 1.5 m,
			// and a failed Distance.TryCreate gives null. Any other type throws.
			if (value is null)
			{
				return null;
			}

			if (value is double d)
			{
				Meter valueInMetre = ValueObjectsAccess.Meter.FromMillimeter(d);
				return Distance.TryCreate(valueInMetre, out Distance distance) ? distance : null;
			}
			throw new ArgumentException("value is not double");
		}
	}
}
