/*
 * Converts between a PrincipalAngle value object and a double for an up-down editor. Convert reads
 * the angle's Radian value through ValueInDegree, and anything else gives null. ConvertBack turns
 * the number back through FromDegree and lets PrincipalAngle.TryCreate accept or reject it.
 */
using Guard = Prisarix.Common.Guard.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors;

public sealed class PrincipalAngleToDoubleConverter : global::System.Windows.Data.IValueConverter
{
    public object? Convert(object? value, global::System.Type targetType, object? parameter, global::System.Globalization.CultureInfo culture)
    {
        if (value is PrincipalAngle principalAngle)
        {
            return ValueObjectsAccess.Radian.ValueInDegree(principalAngle.Radian);
        }
        return null;
    }

    public object? ConvertBack(object? value, global::System.Type targetType, object? parameter, global::System.Globalization.CultureInfo culture)
    {
        if (value == null)
        {
            return null;
        }
        if (value is double newAngleDegree)
        {
            // A number that TryCreate rejects yields null rather than an exception.
            if (PrincipalAngle.TryCreate(
                ValueObjectsAccess.Radian.FromDegree(newAngleDegree),
                out var angle))
            {
                return angle;
            }
            return null;
        }
        // Null was already passed through above, so only a non-null value of another type reaches
        // this throw.
        throw new global::System.ArgumentException("value is not double");
    }
}
