/*
 * Turns an IFC label into a string through Convert.ChangeType; a null value or payload gives an
 * empty string.
 */
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcLabelToStringConverter :
    FromSimpleValueIfcValueConverter<IfcLabel, string>
{
    protected override string DefaultValue => string.Empty;
}
