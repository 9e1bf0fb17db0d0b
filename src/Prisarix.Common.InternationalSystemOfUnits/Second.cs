/*
 * Models a duration or time offset in seconds as a double screened by an IsInfinityOrNaN guard,
 * with scaling, sums, exact and tolerant comparisons, and bridges to DateTime. Operators that
 * return a Second go back through the internal constructor. The DateTime operators instead hand
 * the raw seconds to DateTime.AddSeconds, so range limits there come from DateTime. Negative
 * values are accepted, so a Second can express an offset backwards in time.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Prisarix.Extensions;

using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Common.InternationalSystemOfUnits;
[PublicAPI]
public readonly struct Second : IEquatable<Second>
{
    #region Static Members

    public static readonly Second MaxValue = new(InternationalSystemOfUnitsConstants.Seconds.MaxValue);
    public static readonly Second MinValue = new(InternationalSystemOfUnitsConstants.Seconds.MinValue);
    public static readonly Second Epsilon = new(InternationalSystemOfUnitsConstants.Seconds.Epsilon);
    public static readonly Second Zero = new(0.0);

    #endregion

    #region Constructors

    /// <summary>
    /// Apart from the IsInfinityOrNaN call there is no range check, so zero and negative durations
    /// are stored as given.
    /// </summary>
    internal Second(double value)
    {
        Argument.IsInfinityOrNaN(value);

        Value = value;
    }

    #endregion

    #region Data

    internal readonly double Value;

    #endregion

    #region Operators

    public static Second operator +(Second left, Second right) => new(left.Value + right.Value);
    public static Second operator -(Second left, Second right) => new(left.Value - right.Value);
    public static Second operator -(Second second) => new(-second.Value);
    public static Second operator *(Second second, double scale) => new(second.Value * scale);
    public static Second operator *(double scale, Second second) => new(scale * second.Value);
    public static Second operator /(Second second, double scale) => new(second.Value / scale);
    /// <summary>
    /// Returns the ratio of two durations as a plain double, for example 90 s / 30 s = 3.0. This
    /// bypasses the constructor, so a zero divisor returns infinity or NaN directly.
    /// </summary>
    public static double operator /(Second left, Second right) => left.Value / right.Value;
    /// <summary>
    /// Both operand orders are declared so either may come first. AddSeconds throws
    /// ArgumentOutOfRangeException when the result leaves DateTime's range; for example, 12:00:00
    /// plus 90 seconds gives 12:01:30.
    /// </summary>
    public static DateTime operator +(Second second, DateTime dateTime) => dateTime.AddSeconds(second.Value);
    public static DateTime operator +(DateTime dateTime, Second second) => dateTime.AddSeconds(second.Value);
    /// <summary>
    /// The seconds are negated before AddSeconds, so subtracting a negative Second moves the time
    /// forward.
    /// </summary>
    public static DateTime operator -(DateTime dateTime, Second second) => dateTime.AddSeconds(-second.Value);

    /// <summary>
    /// Exact comparisons by readonly reference: two durations that differ only by rounding noise
    /// compare unequal here but can match under the epsilon methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Second left, in Second right) => left.Value < right.Value;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Second left, in Second right) => left.Value > right.Value;

    #endregion

    #region Members

    /// <summary>
    /// The epsilon is itself a Second, so a tolerance is written in seconds, for example
    /// Second.Epsilon.
    /// </summary>
    [Pure]
    public bool GreaterThan(Second other, Second epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(Second other, Second epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(Second other, Second epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(Second other, Second epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override string ToString() => Value.ToString(provider: CultureInfo.InvariantCulture);

    #endregion

    #region Interface IEquatable

    /// <inheritdoc />
    public bool Equals(Second other) => Value.Equals(other.Value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is Second second && Equals(second);

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode();

    #endregion

    #region Members

    /// <summary>
    /// Equals(other) compares the doubles exactly, so 0.1 s + 0.2 s is not equal to 0.3 s (the sum
    /// is 0.30000000000000004). This epsilon overload suits computed values.
    /// </summary>
    [Pure]
    public bool Equals(Second other, Second epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

    #endregion

    [Pure]
    public static Second Abs(Second second) => new(Math.Abs(value: second.Value));

    /// <summary>
    /// Each test is strict, so ties return right for both Max and Min.
    /// </summary>
    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Second Max(Second left, Second right) => left.Value > right.Value ? left : right;

    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Second Min(Second left, Second right) => left.Value < right.Value ? left : right;
}
