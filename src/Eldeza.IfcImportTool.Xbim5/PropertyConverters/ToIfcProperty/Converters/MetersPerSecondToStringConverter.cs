/*
 * Formats a speed as its number in meters per second, a space and the resource unit text, with the
 * number in the current culture; both speed-pair converters use it.
 */
using Eldeza.IfcImportTool.Xbim5.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

internal static class MetersPerSecondToStringConverter
{
    public static string Convert(MeterPerSecond meterPerSecond)
    {
        double value = ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(meterPerSecond);

        return $"{value} {Strings.MeterPerSecond}";
    }
}
