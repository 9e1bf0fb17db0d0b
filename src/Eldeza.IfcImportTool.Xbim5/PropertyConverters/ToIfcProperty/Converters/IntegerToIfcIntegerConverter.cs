/*
 * Wraps an int in the IFC4 or IFC2x3 integer measure; zero and negative numbers pass through
 * unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using IfcInteger = Xbim.Ifc2x3.MeasureResource.IfcInteger;
using IfcIntegerV4 = Xbim.Ifc4.MeasureResource.IfcInteger;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class IntegerToIfcIntegerConverter : ToIfcValueConverter<int, IfcIntegerV4, IfcInteger>
{
    protected override IfcIntegerV4 ToIfc4(int value) => new(value);

    protected override IfcInteger ToIfc2X3(int value) => new(value);
}
