/*
 * Linearly interpolates a pressure at a given volumetric flow between two neighbouring points of a
 * flow-to-pressure table. The shared lookup helper hands it to the range table it builds.
 */
using Eldeza.Utils.RangeTable;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.PressureLossCalculators;

internal sealed class VolumetricFlowPressureInterpolator : IInterpolator<VolumetricFlow, Pressure>
{
    /// <inheritdoc />
    public bool TryInterpolate(KeyValuePair<VolumetricFlow, Pressure> firstPoints,
                               KeyValuePair<VolumetricFlow, Pressure> secondPoints, VolumetricFlow volumetricFlow,
                               out Pressure pressure)
    {
        VolumetricFlow firstVolumetricFlow = firstPoints.Key;
        VolumetricFlow secondVolumetricFlow = secondPoints.Key;
        Pressure firstPressure = firstPoints.Value;
        Pressure secondPressure = secondPoints.Value;

        CubicMeterPerSecond deltaVolumetricFlow = secondVolumetricFlow - firstVolumetricFlow;

        // A step that is not above zero by more than the tolerance would make the division
        // meaningless, so the point pair is rejected and false is returned.
        if (deltaVolumetricFlow.LessThanOrEqual(CubicMeterPerSecond.Zero, CubicMeterPerSecond.Epsilon))
        {
            pressure = default;

            return false;
        }

        // With points at 0.1 m³/s with pressure 20 and 0.3 m³/s with pressure 60, a flow of 0.2
        // m³/s gives 20 + 0.1/0.2 × 40 = 40. If Pressure.TryCreate rejects the result, default and
        // false are returned.
        if (Pressure.TryCreate(firstPressure + (volumetricFlow - firstVolumetricFlow) / deltaVolumetricFlow *
                                   (secondPressure - firstPressure), out pressure))
            return true;

        pressure = default;

        return false;
    }
}
