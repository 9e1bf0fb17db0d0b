/*
 * Holds a per-meter quantity, an inverse length, as a double screened by an IsInfinityOrNaN guard,
 * and links it to lengths and areas through typed multiplication. Operators that return
 * ScalarPerMeter use the internal constructor, and a product with an area is built by Meter's own
 * constructor. A product with a Meter, or a ratio of two values, cancels the unit and returns a
 * bare double without any constructor. Tolerant comparisons take another ScalarPerMeter as the
 * epsilon; the equality members compare exactly.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Prisarix.Extensions;

using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Common.InternationalSystemOfUnits;
[PublicAPI]
public readonly struct ScalarPerMeter : IEquatable<ScalarPerMeter>
{
    #region Static Members

    public static readonly ScalarPerMeter MaxValue = new(InternationalSystemOfUnitsConstants.ScalarPerMeter.MaxValue);
    public static readonly ScalarPerMeter MinValue = new(InternationalSystemOfUnitsConstants.ScalarPerMeter.MinValue);
    public static readonly ScalarPerMeter Epsilon = new(InternationalSystemOfUnitsConstants.ScalarPerMeter.Epsilon);
    public static readonly ScalarPerMeter Zero = new(0.0);

    #endregion

    #region Constructors

    /// <summary>
    /// Internal, so instances come from the static values and from operators inside the assembly.
    /// Negative values are accepted, which negation and subtraction rely on.
    /// </summary>
    internal ScalarPerMeter(double value)
    {
        Argument.IsInfinityOrNaN(value);

        Value = value;
    }

    #endregion

    #region Data

    internal readonly double Value;

    #endregion

    #region Operators

    public static ScalarPerMeter operator +(ScalarPerMeter left, ScalarPerMeter right) => new(left.Value + right.Value);
    public static ScalarPerMeter operator -(ScalarPerMeter left, ScalarPerMeter right) => new(left.Value - right.Value);
    public static ScalarPerMeter operator -(ScalarPerMeter scalarPerMeter) => new(-scalarPerMeter.Value);
    public static ScalarPerMeter operator *(ScalarPerMeter scalarPerMeter, double scalar) => new(scalarPerMeter.Value * scalar);
    public static ScalarPerMeter operator *(double scalar, ScalarPerMeter scalarPerMeter) => new(scalar * scalarPerMeter.Value);
    /// <summary>
    /// Inverse length times area leaves a length: 0.5 per meter times 4 m² gives a Meter of 2.0.
    /// Both operand orders are declared because C# does not infer commutativity for user operators.
    /// </summary>
    public static Meter operator *(ScalarPerMeter scalarPerMeter, SquareMeter squareMeter) => new(scalarPerMeter.Value * squareMeter.Value);
    public static Meter operator *(SquareMeter squareMeter, ScalarPerMeter scalarPerMeter) => new(squareMeter.Value * scalarPerMeter.Value);
    /// <summary>
    /// Inverse length times length is dimensionless and is returned as a raw double: 0.5 per meter
    /// times 6 m gives 3.0.
    /// </summary>
    public static double operator *(ScalarPerMeter scalarPerMeter, Meter meter) => scalarPerMeter.Value * meter.Value;
    public static double operator *(Meter meter, ScalarPerMeter scalarPerMeter) => meter.Value * scalarPerMeter.Value;
    public static ScalarPerMeter operator /(ScalarPerMeter scalarPerMeter, double scalar) => new(scalarPerMeter.Value / scalar);
    /// <summary>
    /// The ratio of two inverse lengths is returned without the guard, so a zero right side yields
    /// infinity or NaN.
    /// </summary>
    public static double operator /(ScalarPerMeter left, ScalarPerMeter right) => left.Value / right.Value;

    #endregion

    #region Members

    /// <summary>
    /// Each tolerant comparison forwards the raw epsilon to the matching Prisarix.Extensions
    /// helper; because the epsilon is a ScalarPerMeter, the tolerance is in the same unit.
    /// </summary>
    [Pure]
    public bool GreaterThan(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override string ToString() => Value.ToString(provider: CultureInfo.InvariantCulture);

    #endregion

    #region Interface IEquatable

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode();

    /// <inheritdoc />
    public bool Equals(ScalarPerMeter other) => Value.Equals(other.Value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is ScalarPerMeter scalarPerMeter && Equals(scalarPerMeter);

    #endregion

    #region Members

    /// <summary>
    /// Tolerant counterpart of Equals(ScalarPerMeter). GetHashCode agrees only with the exact form,
    /// so values equal within epsilon can still hash differently.
    /// </summary>
    [Pure]
    public bool Equals(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

    #endregion

    /// <summary>
    /// The absolute value of a finite double is finite, so Abs never produces a value the guard
    /// would see as infinite.
    /// </summary>
    [Pure]
    public static ScalarPerMeter Abs(ScalarPerMeter scalarPerMeter) => new(Math.Abs(value: scalarPerMeter.Value));

    /// <summary>
    /// Strict tests make both Max and Min return right when the values are equal.
    /// </summary>
    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ScalarPerMeter Max(ScalarPerMeter left, ScalarPerMeter right) => left.Value > right.Value ? left : right;

    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ScalarPerMeter Min(ScalarPerMeter left, ScalarPerMeter right) => left.Value < right.Value ? left : right;
}
