/*
 * Turns an IFC real into a double through Convert.ChangeType; a null value or payload gives 0.
 */
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcRealToDoubleConverter : FromSimpleValueIfcValueConverter<IfcReal, double>
{
    protected override double DefaultValue => default;
}
