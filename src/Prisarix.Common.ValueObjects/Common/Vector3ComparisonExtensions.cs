using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Равенство <see cref="Vector3"/> с допуском.
/// </summary>
public static class Vector3ComparisonExtensions
{
    /// <summary>
    /// Истина, если каждая составляющая отличается не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Vector3 vector, in Vector3 other, double epsilon) =>
        vector.X.EqualsWithEpsilon(other.X, epsilon) && vector.Y.EqualsWithEpsilon(other.Y, epsilon) && vector.Z.EqualsWithEpsilon(other.Z, epsilon);
}
