/*
 * Turns an IFC volumetric flow rate measure, scaled by any unit factor, into a VolumetricFlow via
 * FromCubicMeterPerSecond. If VolumetricFlow.TryCreate rejects the number, VolumetricFlow.Default
 * is returned; a missing value gives the same default.
 */
using Prisarix.Common.ValueObjects.HVAC;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using IfcMeasureResource4 = Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty.Converters;

[FromIfcValueConverter]
internal sealed class IfcVolumetricFlowRateMeasureToVolumetricFlowConverter :
    FromRealMeasureIfcValueConverter<IfcMeasureResource4.IfcVolumetricFlowRateMeasure, VolumetricFlow>
{
    protected override VolumetricFlow DefaultValue => VolumetricFlow.Default;

    protected override VolumetricFlow CreateProperty(double propertyValue)
    {
        if (VolumetricFlow.TryCreate(propertyValue.FromCubicMeterPerSecond(), out var volumetricFlow))
        {
            return volumetricFlow;
        }

        return DefaultValue;
    }
}
