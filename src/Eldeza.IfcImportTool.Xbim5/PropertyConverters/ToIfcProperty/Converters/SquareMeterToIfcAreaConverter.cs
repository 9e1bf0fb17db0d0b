/*
 * Converts a SquareMeter value to an IFC area measure for either schema and keeps the number in
 * square meters, so 7.2 stays 7.2; the Area converter does the same through an Area's SquareMeter
 * component.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcAreaMeasure = Xbim.Ifc2x3.MeasureResource.IfcAreaMeasure;
using IfcAreaMeasureV4 = Xbim.Ifc4.MeasureResource.IfcAreaMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class SquareMeterToIfcAreaConverter : ToIfcValueConverter<SquareMeter, IfcAreaMeasureV4, IfcAreaMeasure>
{
    protected override IfcAreaMeasureV4 ToIfc4(SquareMeter value) => new(ValueObjectsAccess.SquareMeter.ValueInSquareMeter(value));

    protected override IfcAreaMeasure ToIfc2X3(SquareMeter value) => new(ValueObjectsAccess.SquareMeter.ValueInSquareMeter(value));
}
