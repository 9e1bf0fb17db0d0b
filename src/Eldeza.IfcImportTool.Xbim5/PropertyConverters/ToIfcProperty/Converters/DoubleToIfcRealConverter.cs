/*
 * Wraps a double in the IFC4 or IFC2x3 real measure unchanged; NaN and infinities are not checked
 * here and pass through as given.
 */
using Eldeza.ModelsRepository.DataProvider;
using IfcReal = Xbim.Ifc2x3.MeasureResource.IfcReal;
using IfcRealV4 = Xbim.Ifc4.MeasureResource.IfcReal;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class DoubleToIfcRealConverter : ToIfcValueConverter<double, IfcRealV4, IfcReal>
{
    protected override IfcRealV4 ToIfc4(double value) => new(value);

    protected override IfcReal ToIfc2X3(double value) => new(value);
}
