/*
 * Converts a Speed value object to an IFC linear velocity measure for either schema by reading its
 * meters-per-second component.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcLinearVelocityMeasure = Xbim.Ifc2x3.MeasureResource.IfcLinearVelocityMeasure;
using IfcLinearVelocityMeasureV4 = Xbim.Ifc4.MeasureResource.IfcLinearVelocityMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class SpeedToIfcLinearVelocityMeasureConverter : ToIfcValueConverter<Prisarix.Common.ValueObjects.Common.Speed, IfcLinearVelocityMeasureV4, IfcLinearVelocityMeasure>
{
    /// <summary>
    /// The speed stays in meters per second with no scaling, so 3.5 m/s becomes 3.5; this converter
    /// has no guard, so a null Speed fails when its component is read.
    /// </summary>
    protected override IfcLinearVelocityMeasureV4 ToIfc4(Prisarix.Common.ValueObjects.Common.Speed value) =>
        new(ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(value.MeterPerSecond));

    protected override IfcLinearVelocityMeasure ToIfc2X3(Prisarix.Common.ValueObjects.Common.Speed value) =>
        new(ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(value.MeterPerSecond));
}
