/*
 * Parses IFC date text that matches exactly the yyyy-MM-ddK pattern into a nullable DateTime; any
 * other text throws UnrecognizedIfcValueException.
 */
using System.ComponentModel;
using IfcDateTimeResource4 = Xbim.Ifc4.DateTimeResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
[Localizable(false)]
internal sealed class IfcDateToNullableDateTimeConverter :
    FromDateTimeStringIfcValueConverter<IfcDateTimeResource4.IfcDate>
{
    public IfcDateToNullableDateTimeConverter()
        : base("yyyy-MM-ddK")
    {
    }
}
