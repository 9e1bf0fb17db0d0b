/*
 * Parses IFC date-time text into a nullable DateTime. Two exact patterns are accepted: full
 * seconds with optional fractional digits, or minutes only, each followed by the K zone
 * designator.
 */
using System.ComponentModel;
using IfcDateTimeResource4 = Xbim.Ifc4.DateTimeResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
[Localizable(false)]
internal sealed class IfcDateTimeToNullableDateTimeConverter :
    FromDateTimeStringIfcValueConverter<IfcDateTimeResource4.IfcDateTime>
{
    public IfcDateTimeToNullableDateTimeConverter()
        : base("yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK", "yyyy-MM-dd'T'HH:mmK")
    {
    }
}
