/*
 * Formats a pressure as its number in pascals, a space and the resource unit text, with the number
 * in the current culture; the speed-pressure pair converter uses it.
 */
using Eldeza.IfcImportTool.Xbim5.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

internal static class PascalToStringConverter
{
    public static string Convert(Pascal pascal)
    {
        double value = ValueObjectsAccess.Pascal.ValueInPascal(pascal);

        return $"{value} {Strings.Pascal}";
    }
}
