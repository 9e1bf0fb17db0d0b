/*
 * Turns an IFC boolean into a bool through Convert.ChangeType; a null value or payload gives
 * false.
 */
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcBooleanToBooleanConverter : FromSimpleValueIfcValueConverter<IfcBoolean, bool>
{
    protected override bool DefaultValue => false;
}
