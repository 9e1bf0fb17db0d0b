/*
 * Represents an area in square meters as a double screened by an IsInfinityOrNaN guard, and links
 * it to length, volume and flow rate through typed operators. Multiplying by a Meter yields a
 * CubicMeter, and multiplying by a MeterPerSecond yields a CubicMeterPerSecond. Dividing by a
 * Meter, or taking Sqrt, yields a Meter; each of these results is built by that type's own
 * constructor. Same-type results pass through the internal constructor, while a ratio of two areas
 * returns a bare double. Exact operators and Equals sit beside tolerant methods that take a
 * SquareMeter epsilon.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Prisarix.Extensions;

using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Common.InternationalSystemOfUnits;
[PublicAPI]
public readonly struct SquareMeter : IEquatable<SquareMeter>
{
    #region Static Members

    public static readonly SquareMeter MaxValue = new(InternationalSystemOfUnitsConstants.SquareMeter.MaxValue);
    public static readonly SquareMeter MinValue = new(InternationalSystemOfUnitsConstants.SquareMeter.MinValue);
    public static readonly SquareMeter Epsilon = new(InternationalSystemOfUnitsConstants.SquareMeter.Epsilon);

    public static readonly SquareMeter Zero = new(0.0);

    #endregion

    #region Constructors

    /// <summary>
    /// There is no sign check beside the IsInfinityOrNaN call, so negative areas can exist, for
    /// example as the difference of two areas.
    /// </summary>
    internal SquareMeter(double value)
    {
        Argument.IsInfinityOrNaN(value);

        Value = value;
    }

    #endregion

    #region Data

    internal readonly double Value;

    #endregion

    #region Operators

    public static SquareMeter operator +(SquareMeter left, SquareMeter right) => new(left.Value + right.Value);
    public static SquareMeter operator -(SquareMeter left, SquareMeter right) => new(left.Value - right.Value);
    public static SquareMeter operator -(SquareMeter squareMeter) => new(-squareMeter.Value);
    public static SquareMeter operator *(SquareMeter squareMeter, double scale) => new(squareMeter.Value * scale);
    public static SquareMeter operator *(double scale, SquareMeter squareMeter) => new(scale * squareMeter.Value);
    /// <summary>
    /// Area times length gives volume: 2 m² times 3 m is a CubicMeter of 6.0. The reversed operator
    /// takes its operands in the other order but computes the same product.
    /// </summary>
    public static CubicMeter operator *(SquareMeter squareMeter, Meter meter) => new(squareMeter.Value * meter.Value);
    public static CubicMeter operator *(Meter meter, SquareMeter squareMeter) => new(squareMeter.Value * meter.Value);
    /// <summary>
    /// Area times speed gives a volumetric flow: a 0.5 m² cross-section at 2 m/s gives a
    /// CubicMeterPerSecond of 1.0.
    /// </summary>
    public static CubicMeterPerSecond operator *(SquareMeter squareMeter, MeterPerSecond meterPerSecond) => new(squareMeter.Value * meterPerSecond.Value);
    public static CubicMeterPerSecond operator *(MeterPerSecond meterPerSecond, SquareMeter squareMeter) => new(meterPerSecond.Value * squareMeter.Value);
    public static SquareMeter operator /(SquareMeter squareMeter, double scale) => new(squareMeter.Value / scale);
    /// <summary>
    /// Two areas cancel to a plain ratio returned without the constructor guard, so dividing by a
    /// zero area gives infinity or NaN.
    /// </summary>
    public static double operator /(SquareMeter left, SquareMeter right) => left.Value / right.Value;
    /// <summary>
    /// Area divided by length gives length: 6 m² over 2 m is a Meter of 3.0.
    /// </summary>
    public static Meter operator /(SquareMeter squareMeter, Meter meter) => new(squareMeter.Value / meter.Value);

    /// <summary>
    /// Exact comparisons on raw values by readonly reference, with no epsilon.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in SquareMeter left, in SquareMeter right) => left.Value < right.Value;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in SquareMeter left, in SquareMeter right) => left.Value > right.Value;

    #endregion

    #region Members

    [Pure]
    public bool GreaterThan(SquareMeter other, SquareMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(SquareMeter other, SquareMeter epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(SquareMeter other, SquareMeter epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(SquareMeter other, SquareMeter epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    #endregion

    #region Interface IEquatable

    /// <inheritdoc />
    public bool Equals(SquareMeter other) => Value.Equals(other.Value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is SquareMeter squareMeter && Equals(squareMeter);

    /// <inheritdoc />
    public override int GetHashCode() => Value.GetHashCode();

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override string ToString() => Value.ToString(provider: CultureInfo.InvariantCulture);

    /// <summary>
    /// Tolerant counterpart of the exact Equals; GetHashCode follows only the exact form.
    /// </summary>
    [Pure]
    public bool Equals(SquareMeter other, SquareMeter epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);

    #endregion

    /// <summary>
    /// The square root gives the side of a square: 9 m² gives a Meter of 3.0. A negative area makes
    /// Math.Sqrt return NaN, which is handed to the Meter constructor.
    /// </summary>
    [Pure]
    public static Meter Sqrt(SquareMeter squareMeter) => new(Math.Sqrt(d: squareMeter.Value));

    [Pure]
    public static SquareMeter Abs(SquareMeter squareMeter) => new(Math.Abs(value: squareMeter.Value));

    /// <summary>
    /// With equal values, Max and Min both return right, because both tests are strict.
    /// </summary>
    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static SquareMeter Max(SquareMeter left, SquareMeter right) => left.Value > right.Value ? left : right;

    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static SquareMeter Min(SquareMeter left, SquareMeter right) => left.Value < right.Value ? left : right;
}
