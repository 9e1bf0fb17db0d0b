using System.Globalization;
using System.Windows.Data;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Tooltip text is the pressure in pascals, formatted with the binding culture. A value that is not a Pressure
    /// gives null.
    /// </summary>
    public sealed class PressureToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            Guard.ThrowIf.Argument.IsNull(culture, nameof(culture));
            return value is Pressure pressure ? ValueObjectsAccess.Pascal.ValueInPascal(pressure.Pascal).ToString(culture) : null;
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
