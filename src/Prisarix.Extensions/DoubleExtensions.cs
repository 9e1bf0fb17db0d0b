using System;

namespace Prisarix.Extensions;

/// <summary>
/// Сравнение вещественных чисел с допуском: числа, отличающиеся не больше чем на
/// <c>epsilon</c>, считаются равными.
/// </summary>
public static class DoubleExtensions
{
    /// <summary>
    /// Допуск по умолчанию (тот же, что у величин СИ библиотеки).
    /// </summary>
    public const double DefaultEpsilon = 1e-6;

    /// <summary>
    /// Равны ли числа с точностью до <paramref name="epsilon"/>.
    /// </summary>
    public static bool EqualsWithEpsilon(this double value, double other, double epsilon = DefaultEpsilon) =>
        Math.Abs(value - other) <= epsilon;

    /// <summary>
    /// Меньше ли число, чем <paramref name="other"/>, более чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Less(this double value, double other, double epsilon = DefaultEpsilon) =>
        value < other - epsilon;

    /// <summary>
    /// Меньше ли число, чем <paramref name="other"/>, или равно ему с точностью до <paramref name="epsilon"/>.
    /// </summary>
    public static bool LessOrEqual(this double value, double other, double epsilon = DefaultEpsilon) =>
        value <= other + epsilon;

    /// <summary>
    /// Больше ли число, чем <paramref name="other"/>, более чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Greater(this double value, double other, double epsilon = DefaultEpsilon) =>
        value > other + epsilon;

    /// <summary>
    /// Больше ли число, чем <paramref name="other"/>, или равно ему с точностью до <paramref name="epsilon"/>.
    /// </summary>
    public static bool GreaterOrEqual(this double value, double other, double epsilon = DefaultEpsilon) =>
        value >= other - epsilon;

    /// <summary>
    /// Равно ли число нулю с точностью до <paramref name="epsilon"/>.
    /// </summary>
    public static bool IsZero(this double value, double epsilon = DefaultEpsilon) =>
        Math.Abs(value) <= epsilon;

    /// <summary>
    /// Отрицательно ли число или равно нулю с точностью до <paramref name="epsilon"/>.
    /// </summary>
    public static bool NegativeOrZero(this double value, double epsilon = DefaultEpsilon) =>
        value <= epsilon;

    /// <summary>
    /// Лежит ли число на отрезке [<paramref name="min"/>; <paramref name="max"/>] (границы включены)
    /// с точностью до <paramref name="epsilon"/>.
    /// </summary>
    public static bool InInterval(this double value, double min, double max, double epsilon = DefaultEpsilon) =>
        value.GreaterOrEqual(min, epsilon) && value.LessOrEqual(max, epsilon);
}
