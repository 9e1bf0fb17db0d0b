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
}
