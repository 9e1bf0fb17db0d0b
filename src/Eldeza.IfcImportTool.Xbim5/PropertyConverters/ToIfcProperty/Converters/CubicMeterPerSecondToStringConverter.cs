/*
 * Formats a flow value as its number in cubic meters per second, a space, then the resource unit
 * text.
 */
using Eldeza.IfcImportTool.Xbim5.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

internal static class CubicMeterPerSecondToStringConverter
{
    public static string Convert(CubicMeterPerSecond meterPerSecond)
    {
        double value = ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond(meterPerSecond);

        // The interpolation formats the double with the current culture, so the decimal separator
        // follows the thread culture.
        return $"{value} {Strings.CubicMeterPerSecond}";
    }
}
