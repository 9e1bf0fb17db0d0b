using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Равенство <see cref="Speed"/> с допуском.
/// </summary>
public static class SpeedComparisonExtensions
{
    /// <summary>
    /// Истина, если скорости отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Speed speed, Speed other, MeterPerSecond epsilon) => speed.MeterPerSecond.Equals(other.MeterPerSecond, epsilon);
}
