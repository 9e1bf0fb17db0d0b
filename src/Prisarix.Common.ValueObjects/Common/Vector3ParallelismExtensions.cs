using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Параллельность <see cref="Vector3"/>.
/// </summary>
public static class Vector3ParallelismExtensions
{
    /// <summary>
    /// Истина, если векторы лежат на одной прямой (сонаправлены или противоположны): синус угла
    /// между ними не больше <paramref name="epsilon"/>; нулевой вектор параллелен любому.
    /// </summary>
    public static bool IsParallel(this in Vector3 vector, in Vector3 other, double epsilon = DoubleExtensions.DefaultEpsilon) =>
        vector.CrossProduct(other).Length() <= epsilon * vector.Length() * other.Length();

    /// <summary>
    /// Истина, если векторы параллельны (см. <see cref="IsParallel"/>) и смотрят в одну сторону.
    /// </summary>
    public static bool IsCodirectional(this in Vector3 vector, in Vector3 other, double epsilon = DoubleExtensions.DefaultEpsilon) =>
        vector.IsParallel(other, epsilon) && vector.DotProduct(other) > 0;
}
