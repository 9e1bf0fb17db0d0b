/*
 * Turns an IFC integer into an int; a null value gives 0, and a payload outside the int range
 * raises the overflow exception.
 */
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcIntegerToIntegerConverter :
    FromSimpleValueIfcValueConverter<IfcInteger, int>
{
    protected override int DefaultValue => default;
}
