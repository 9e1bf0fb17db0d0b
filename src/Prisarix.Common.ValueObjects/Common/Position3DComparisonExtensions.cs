using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Равенство <see cref="Position3D"/> с допуском.
/// </summary>
public static class Position3DComparisonExtensions
{
    /// <summary>
    /// Истина, если каждая координата отличается не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Position3D position, in Position3D other, Meter epsilon) =>
        position.X.Equals(other.X, epsilon) && position.Y.Equals(other.Y, epsilon) && position.Z.Equals(other.Z, epsilon);

    /// <summary>
    /// Истина, если каждая координата лежит между соответствующими координатами <paramref name="first"/> и
    /// <paramref name="second"/> (границы включены) с допуском <see cref="Meter.Epsilon"/>.
    /// </summary>
    public static bool InInterval(this in Position3D position, in Position3D first, in Position3D second) =>
        InInterval(position.X, first.X, second.X) && InInterval(position.Y, first.Y, second.Y) &&
        InInterval(position.Z, first.Z, second.Z);

    private static bool InInterval(Meter value, Meter first, Meter second) =>
        value.GreaterThanOrEqual(Meter.Min(first, second), Meter.Epsilon) &&
        value.LessThanOrEqual(Meter.Max(first, second), Meter.Epsilon);
}
