/*
 * Produces one-way tooltip text for a PrincipalAngle: its Radian value goes through ValueInDegree
 * and is formatted with the binding culture, and any other input gives null.
 */
using PrincipalAngleVO = Prisarix.Common.ValueObjects.Common.PrincipalAngle;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CommonValueObjects.Editors;

public sealed class PrincipalAngleToStringConverter : global::System.Windows.Data.IValueConverter
{
    public object? Convert(object? value, global::System.Type targetType, object? parameter, global::System.Globalization.CultureInfo culture)
    {
        // Culture must be supplied because it drives the number formatting.
        Guard.ThrowIf.Argument.IsNull(culture);
        return value is PrincipalAngleVO angle
            ? ValueObjectsAccess.Radian.ValueInDegree(angle.Radian).ToString(culture)
            : null;
    }

    public object? ConvertBack(object? value, global::System.Type targetType, object? parameter, global::System.Globalization.CultureInfo culture)
    {
        // Tooltip text is never parsed back.
        throw new global::System.NotSupportedException();
    }
}
