/*
 * Turns an IFC area measure into a SquareMeter, after the base class has scaled it by any unit
 * factor; a missing value gives SquareMeter.Zero.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcAreaToSquareMeterConverter : FromRealMeasureIfcValueConverter<IfcAreaMeasure, SquareMeter>
{
    protected override SquareMeter CreateProperty(double propertyValue) => propertyValue.FromSquareMeter();

    protected override SquareMeter DefaultValue => SquareMeter.Zero;
}
