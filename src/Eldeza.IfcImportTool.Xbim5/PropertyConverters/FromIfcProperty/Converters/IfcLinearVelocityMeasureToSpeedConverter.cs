/*
 * Turns an IFC linear velocity measure, scaled by any unit factor, into a Speed via meters per
 * second. When Speed.TryCreate rejects the value, Speed.Default is returned instead of throwing.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcLinearVelocityMeasureToSpeedConverter :
    FromRealMeasureIfcValueConverter<IfcMeasureResource4.IfcLinearVelocityMeasure, Speed>
{
    protected override Speed DefaultValue => Speed.Default;

    protected override Speed CreateProperty(double propertyValue)
    {
        if (Speed.TryCreate(propertyValue.FromMeterPerSecond(), out var speed))
        {
            return speed;
        }

        return DefaultValue;
    }
}
