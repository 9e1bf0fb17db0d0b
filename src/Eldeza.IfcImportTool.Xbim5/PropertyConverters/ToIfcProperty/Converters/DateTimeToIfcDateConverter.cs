/*
 * Converts a DateTime to an IFC4 date through IfcDate's implicit conversion; it offers no IFC2x3
 * output.
 */
using Eldeza.ModelsRepository.DataProvider;
using Xbim.Ifc4.DateTimeResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class DateTimeToIfcDateConverter : ToIfc4ValueConverter<DateTime, IfcDate>
{
    protected override IfcDate ToIfc4(DateTime value) => value;
}
