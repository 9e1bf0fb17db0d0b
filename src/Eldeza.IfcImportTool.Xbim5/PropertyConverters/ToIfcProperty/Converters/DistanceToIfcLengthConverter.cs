/*
 * Converts a Distance value object to an IFC length measure for either schema by reading its meter
 * component.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcLengthMeasure = Xbim.Ifc2x3.MeasureResource.IfcLengthMeasure;
using IfcLengthMeasureV4 = Xbim.Ifc4.MeasureResource.IfcLengthMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class DistanceToIfcLengthConverter : ToIfcValueConverter<Prisarix.Common.ValueObjects.Common.Distance, IfcLengthMeasureV4, IfcLengthMeasure>
{
    protected override IfcLengthMeasureV4 ToIfc4(Prisarix.Common.ValueObjects.Common.Distance value)
    {
        // The number passed is in millimeters: a distance of 1.25 m is read as meters and written
        // as 1250.
        return new IfcLengthMeasureV4(ValueObjectsAccess.Meter.ValueInMillimeter(value.Meter));
    }

    protected override IfcLengthMeasure ToIfc2X3(Prisarix.Common.ValueObjects.Common.Distance value)
    {
        return new IfcLengthMeasure(ValueObjectsAccess.Meter.ValueInMillimeter(value.Meter));
    }
}
