/*
 * Turns an IFC identifier into a string through Convert.ChangeType; a null value or payload gives
 * an empty string.
 */
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcIdentifierToStringConverter :
    FromSimpleValueIfcValueConverter<IfcIdentifier, string>
{
    protected override string DefaultValue => string.Empty;
}
