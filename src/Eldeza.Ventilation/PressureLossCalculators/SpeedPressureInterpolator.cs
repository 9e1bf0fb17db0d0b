/*
 * Linearly interpolates a pressure at a given air speed between two table points, using the same
 * scheme as the flow interpolator.
 */
using Eldeza.Utils.RangeTable;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PressureLossCalculators;

internal sealed class SpeedPressureInterpolator : IInterpolator<Speed, Pressure>
{
    /// <inheritdoc />
    public bool TryInterpolate(KeyValuePair<Speed, Pressure> firstPoints, KeyValuePair<Speed, Pressure> secondPoints,
                               Speed speed, out Pressure pressure)
    {
        Speed firstSpeed = firstPoints.Key;
        Speed secondSpeed = secondPoints.Key;
        Pressure firstPressure = firstPoints.Value;
        Pressure secondPressure = secondPoints.Value;

        MeterPerSecond deltaSpeed = secondSpeed - firstSpeed;

        // The second speed must exceed the first by more than the tolerance. Otherwise the
        // division below would be by zero or by a negative step, so false is returned.
        if (deltaSpeed.LessThanOrEqual(MeterPerSecond.Zero, MeterPerSecond.Epsilon))
        {
            pressure = default;

            return false;
        }

        // With points at 2 m/s with pressure 10 and 4 m/s with pressure 30, a speed of 3 m/s gives
        // 10 + 1/2 × 20 = 20.
        if (Pressure.TryCreate(firstPressure + (speed - firstSpeed) / deltaSpeed * (secondPressure - firstPressure), out pressure))
            return true;

        pressure = default;

        return false;
    }
}
