/*
 * Wraps a value in square meters per second as a double screened by an IsInfinityOrNaN guard, with
 * same-unit arithmetic, scaling, exact and tolerant comparisons, and Abs, Max and Min. Results
 * that stay in this unit are rebuilt by the internal constructor, so each one meets the guard
 * again. The ratio of two values cancels the unit and returns a bare double. No operator here
 * converts to or from another unit.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Prisarix.Extensions;

using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Common.InternationalSystemOfUnits;
[PublicAPI]
public readonly struct SquareMeterPerSecond : IEquatable<SquareMeterPerSecond>
{
    #region Static Members

    public static readonly SquareMeterPerSecond MaxValue = new(InternationalSystemOfUnitsConstants.SquareMeterPerSecond.MaxValue);
    public static readonly SquareMeterPerSecond MinValue = new(InternationalSystemOfUnitsConstants.SquareMeterPerSecond.MinValue);
    public static readonly SquareMeterPerSecond Epsilon = new(InternationalSystemOfUnitsConstants.SquareMeterPerSecond.Epsilon);
    public static readonly SquareMeterPerSecond Zero = new(0.0);

    #endregion

    #region Constructors

    /// <summary>
    /// Internal, so outside the assembly instances come only from the static values, these
    /// operators and Abs, Max and Min. Negative values are accepted.
    /// </summary>
    internal SquareMeterPerSecond(double value)
    {
        Argument.IsInfinityOrNaN(value);

        Value = value;
    }

    #endregion

    #region Data

    internal readonly double Value;

    #endregion

    #region Operators

    public static SquareMeterPerSecond operator +(SquareMeterPerSecond left, SquareMeterPerSecond right) => new(left.Value + right.Value);
    public static SquareMeterPerSecond operator -(SquareMeterPerSecond left, SquareMeterPerSecond right) => new(left.Value - right.Value);
    public static SquareMeterPerSecond operator -(SquareMeterPerSecond squareMeterPerSecond) => new(-squareMeterPerSecond.Value);
    /// <summary>
    /// Scaling by a dimensionless factor keeps the unit: 1.5 m²/s times 2 is 3.0 m²/s. A product
    /// beyond double range becomes infinity and meets the constructor guard.
    /// </summary>
    public static SquareMeterPerSecond operator *(SquareMeterPerSecond squareMeterPerSecond, double scale) => new(squareMeterPerSecond.Value * scale);
    public static SquareMeterPerSecond operator *(double scale, SquareMeterPerSecond squareMeterPerSecond) => new(scale * squareMeterPerSecond.Value);
    /// <summary>
    /// Dividing by a zero scale gives infinity or NaN, which likewise meets the constructor guard,
    /// unlike the ratio operator below, which returns its double directly.
    /// </summary>
    public static SquareMeterPerSecond operator /(SquareMeterPerSecond squareMeterPerSecond, double scale) => new(squareMeterPerSecond.Value / scale);
    public static double operator /(SquareMeterPerSecond left, SquareMeterPerSecond right) => left.Value / right.Value;

    /// <summary>
    /// Exact comparisons on raw values passed by readonly reference; the epsilon methods below
    /// tolerate rounding in computed values.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value < right.Value;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value > right.Value;

    #endregion

    #region Members

    /// <summary>
    /// The tolerance is itself a SquareMeterPerSecond, so it is stated in the same unit, for
    /// example SquareMeterPerSecond.Epsilon.
    /// </summary>
    [Pure]
    public bool GreaterThan(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override string ToString() => Value.ToString(provider: CultureInfo.InvariantCulture);

    #endregion

    #region Interface IEquatable

    /// <inheritdoc />
    public bool Equals(SquareMeterPerSecond other) => Value.Equals(other.Value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is SquareMeterPerSecond squareMeterPerSecond && Equals(squareMeterPerSecond);

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode();

    #endregion

    #region Members

    /// <summary>
    /// Tolerant counterpart of the exact Equals, which, like GetHashCode, uses the stored double as
    /// is.
    /// </summary>
    [Pure]
    public bool Equals(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

    #endregion

    /// <summary>
    /// Abs of -2.5 m²/s gives 2.5 m²/s, and the result passes through the constructor again.
    /// </summary>
    [Pure]
    public static SquareMeterPerSecond Abs(SquareMeterPerSecond cubicMeterPerSecond) => new(Math.Abs(value: cubicMeterPerSecond.Value));

    /// <summary>
    /// Because both tests are strict, equal inputs make Max and Min both return right.
    /// </summary>
    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static SquareMeterPerSecond Max(SquareMeterPerSecond left, SquareMeterPerSecond right) => left.Value > right.Value ? left : right;

    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static SquareMeterPerSecond Min(SquareMeterPerSecond left, SquareMeterPerSecond right) => left.Value < right.Value ? left : right;
}
