/*
 * Writes a VolumetricFlow into an IFC4 or an IFC2x3 volumetric flow rate measure. Both store the
 * number in cubic meters per second, the same unit the reverse converter reads through
 * FromCubicMeterPerSecond. No unit factor is applied when writing.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.HVAC;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;
using IfcMeasureResource2X3 = Xbim.Ifc2x3.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class VolumetricFlowToIfcVolumetricFlowRateMeasureConverter :
    ToIfcValueConverter<VolumetricFlow, IfcMeasureResource4.IfcVolumetricFlowRateMeasure,
        IfcMeasureResource2X3.IfcVolumetricFlowRateMeasure>
{
    protected override IfcMeasureResource4.IfcVolumetricFlowRateMeasure ToIfc4(VolumetricFlow value)
    {
        return new IfcMeasureResource4.IfcVolumetricFlowRateMeasure(value.CubicMeterPerSecond
            .ValueInCubicMeterPerSecond());
    }

    protected override IfcMeasureResource2X3.IfcVolumetricFlowRateMeasure
        ToIfc2X3(VolumetricFlow value)
    {
        return new IfcMeasureResource2X3.IfcVolumetricFlowRateMeasure(value.CubicMeterPerSecond
            .ValueInCubicMeterPerSecond());
    }
}
