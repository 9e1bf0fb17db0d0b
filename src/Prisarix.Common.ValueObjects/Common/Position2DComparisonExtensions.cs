using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Равенство <see cref="Position2D"/> с допуском.
/// </summary>
public static class Position2DComparisonExtensions
{
    /// <summary>
    /// Истина, если каждая координата отличается не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Position2D position, in Position2D other, Meter epsilon) =>
        position.X.Equals(other.X, epsilon) && position.Y.Equals(other.Y, epsilon);
}
