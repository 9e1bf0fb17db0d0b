namespace Prisarix.Extensions;

/// <summary>
/// Порядок вещественных чисел с допуском.
/// </summary>
public static class DoubleComparisonExtensions
{
    /// <summary>
    /// 0, если числа равны с точностью до <paramref name="epsilon"/>; иначе знак разности.
    /// </summary>
    public static int CompareWithEpsilon(this double value, double other, double epsilon = DoubleExtensions.DefaultEpsilon) =>
        value.EqualsWithEpsilon(other, epsilon) ? 0 : value.CompareTo(other);
}
