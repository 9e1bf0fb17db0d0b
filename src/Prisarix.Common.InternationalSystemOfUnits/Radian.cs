/*
 * Represents an angle in radians as a double screened by an IsInfinityOrNaN guard, with
 * arithmetic, ordering and trigonometric wrappers. Every operator and inverse-trig factory that
 * returns a Radian passes its result through the internal constructor, so every new angle meets
 * the same guard. Sin, Cos, Tan and the ratio operator return plain doubles instead. Comparisons
 * come in two kinds: exact operators and Equals, and tolerant methods that take a Radian as the
 * epsilon. The type never reduces an angle to one turn; the % operator with TwoPi is available for
 * that.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Prisarix.Extensions;

using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Common.InternationalSystemOfUnits;
[PublicAPI]
public readonly struct Radian : IEquatable<Radian>
{
    #region Static Members

    public static readonly Radian MaxValue = new(InternationalSystemOfUnitsConstants.Radians.MaxValue);
    public static readonly Radian MinValue = new(InternationalSystemOfUnitsConstants.Radians.MinValue);
    public static readonly Radian Epsilon = new(InternationalSystemOfUnitsConstants.Radians.Epsilon);
    public static readonly Radian Zero = new(0.0);
    public static readonly Radian HalfPi = new(InternationalSystemOfUnitsConstants.Radians.PiDivTwo);
    public static readonly Radian QuarterPi = new(InternationalSystemOfUnitsConstants.Radians.PiDivFour);
    public static readonly Radian Pi = new(InternationalSystemOfUnitsConstants.Radians.Pi);
    public static readonly Radian PiAndHalf = new(3.0 * InternationalSystemOfUnitsConstants.Radians.PiDivTwo);
    public static readonly Radian TwoPi = new(InternationalSystemOfUnitsConstants.Radians.TwoPi);

    #endregion

    #region Constructors

    /// <summary>
    /// Internal, so code outside the assembly obtains angles only through the static values, the
    /// operators and the Atan, Atan2, Asin and Acos factories.
    /// </summary>
    internal Radian(double value)
    {
        Argument.IsInfinityOrNaN(value);

        Value = value;
    }

    #endregion

    #region Data

    internal readonly double Value;

    #endregion

    #region Interface IEquatable

    /// <inheritdoc />
    public bool Equals(Radian other) => Value.Equals(other.Value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is Radian radian && Equals(radian);

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode();

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override string ToString() => Value.ToString(provider: CultureInfo.InvariantCulture);

    #endregion

    #region Operators

    public static Radian operator +(Radian left, Radian right) => new(left.Value + right.Value);
    public static Radian operator -(Radian left, Radian right) => new(left.Value - right.Value);
    public static Radian operator -(Radian radian) => new(-radian.Value);
    public static Radian operator *(Radian radian, double scalar) => new(radian.Value * scalar);
    public static Radian operator *(double scalar, Radian radian) => new(scalar * radian.Value);
    public static Radian operator /(Radian radian, double scalar) => new(radian.Value / scalar);
    /// <summary>
    /// Dividing two angles cancels the unit and yields a plain ratio; for example, 3.0 divided by
    /// 1.5 gives 2.0. No constructor runs, so a zero divisor returns infinity or NaN directly.
    /// </summary>
    public static double operator /(Radian left, Radian right) => left.Value / right.Value;
    /// <summary>
    /// Uses the C# remainder, whose sign follows the left operand: -4.0 % 2π stays at -4.0, so the
    /// result is not mapped into [0, 2π). A zero right operand produces NaN, which meets the
    /// constructor guard.
    /// </summary>
    public static Radian operator %(Radian left, Radian right) => new(left.Value % right.Value);

    /// <summary>
    /// Exact comparisons on the raw doubles, passed by readonly reference; no epsilon applies,
    /// unlike GreaterThan and its siblings.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Radian left, in Radian right) => left.Value < right.Value;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Radian left, in Radian right) => left.Value > right.Value;

    #endregion

    #region Members

    [Pure]
    public bool GreaterThan(Radian other, Radian epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(Radian other, Radian epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(Radian other, Radian epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(Radian other, Radian epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool Equals(Radian other, Radian epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

    [Pure]
    public static Radian Abs(Radian radian) => new(Math.Abs(value: radian.Value));

    /// <summary>
    /// Both tests are strict, so on a tie Max returns right and Min also returns right.
    /// </summary>
    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Radian Max(Radian left, Radian right) => left.Value > right.Value ? left : right;

    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Radian Min(Radian left, Radian right) => left.Value < right.Value ? left : right;

    [Pure]
    public static double Tan(Radian radian) => Math.Tan(radian.Value);

    /// <summary>
    /// Math.Atan returns values within [-π/2, π/2], including for infinite input, so any non-NaN
    /// argument gives a finite angle.
    /// </summary>
    [Pure]
    public static Radian Atan(double d) => new(Math.Atan(d));

    /// <summary>
    /// Math.Atan2 picks the quadrant from the signs of both arguments and returns values in [-π,
    /// π]. For example, y = 1 and x = -1 gives about 3π/4, whereas Atan(1 / -1) would give -π/4.
    /// </summary>
    [Pure]
    public static Radian Atan2(double y, double x) => new(Math.Atan2(y, x));

    [Pure]
    public static double Sin(Radian radian) => Math.Sin(radian.Value);

    /// <summary>
    /// Math.Asin and Math.Acos return NaN for d outside [-1, 1], for example 1.0000001 left by
    /// rounding, and that NaN goes to the constructor's IsInfinityOrNaN call.
    /// </summary>
    [Pure]
    public static Radian Asin(double d) => new(Math.Asin(d));

    [Pure]
    public static double Cos(Radian radian) => Math.Cos(radian.Value);

    [Pure]
    public static Radian Acos(double d) => new(Math.Acos(d));

    #endregion
}
