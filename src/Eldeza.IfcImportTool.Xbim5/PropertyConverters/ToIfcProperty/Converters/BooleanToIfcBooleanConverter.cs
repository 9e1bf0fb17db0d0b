/*
 * Wraps a bool in the IFC4 or IFC2x3 boolean measure; both overrides keep true and false as given,
 * and bool has no null case.
 */
using Eldeza.ModelsRepository.DataProvider;
using IfcBoolean = Xbim.Ifc2x3.MeasureResource.IfcBoolean;
using IfcBooleanV4 = Xbim.Ifc4.MeasureResource.IfcBoolean;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class BooleanToIfcBooleanConverter : ToIfcValueConverter<bool, IfcBooleanV4, IfcBoolean>
{
    protected override IfcBooleanV4 ToIfc4(bool value) => new(value);

    protected override IfcBoolean ToIfc2X3(bool value) => new(value);
}
