using System.Globalization;
using System.Windows.Data;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// The spinner works in pascals, as <see cref="Pressure"/> stores them.
    /// </summary>
    public sealed class PressureToDoubleConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is Pressure pressure ? ValueObjectsAccess.Pascal.ValueInPascal(pressure.Pascal) : null;

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return null;
            }

            if (value is double d)
            {
                // A value that Pressure rejects turns into null, not an exception.
                return Pressure.TryCreate(ValueObjectsAccess.Pascal.FromPascal(d), out var pressure) ? pressure : null;
            }

            throw new ArgumentException("value is not double");
        }
    }
}
