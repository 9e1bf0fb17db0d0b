/*
 * Represents resistance per unit length as a double. Addition, subtraction, negation and scaling
 * stay in OhmPerMeter. Multiplying by a Meter in either order yields an Ohm, and dividing two
 * values yields a plain ratio. Typed results pass through the internal constructor's infinity/NaN
 * guard. The epsilon comparisons delegate to the Prisarix.Extensions helpers with whatever
 * tolerance the caller passes.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct OhmPerMeter: IEquatable<OhmPerMeter>
{
    /// <summary>
    /// The bounds are ±(2^53 − 1) and mirror each other, so Abs(MinValue) equals MaxValue. The
    /// constructor does not enforce them, so arithmetic can go past either bound.
    /// </summary>
    public static readonly OhmPerMeter MaxValue = new( 9.007199254740991e+15 );
    public static readonly OhmPerMeter MinValue = new( -9.007199254740991e+15 );
    public static readonly OhmPerMeter Epsilon  = new( InternationalSystemOfUnitsConstants.OhmPerMeter.Epsilon );

    public static readonly OhmPerMeter Zero = new( 0 );

    internal readonly double Value;

    /// <summary>
    /// default(OhmPerMeter) skips this constructor and holds 0.
    /// </summary>
    internal OhmPerMeter( double value ) {
        Guard.ThrowIf.Argument.IsInfinityOrNaN( value );
        Value = value;
    }

    public static OhmPerMeter operator+( OhmPerMeter left, OhmPerMeter right ) => new( left.Value + right.Value );

    public static OhmPerMeter operator-( OhmPerMeter left, OhmPerMeter right ) => new( left.Value - right.Value );

    public static OhmPerMeter operator-( OhmPerMeter ohmPerMeter ) => new( -ohmPerMeter.Value );

    public static OhmPerMeter operator*( OhmPerMeter ohmPerMeter, double scale ) => new( ohmPerMeter.Value * scale );

    public static OhmPerMeter operator*( double scale, OhmPerMeter ohmPerMeter ) => new( scale * ohmPerMeter.Value );

    /// <summary>
    /// Resistance per length times length gives total resistance: 0.02 Ω/m over 50 m is 1 Ω. Ohm's
    /// constructor guard checks the product.
    /// </summary>
    public static Ohm operator*( OhmPerMeter ohmPerMeter, Meter meter ) => new( ohmPerMeter.Value * meter.Value );

    public static Ohm operator*( Meter meter, OhmPerMeter ohmPerMeter ) => new( meter.Value * ohmPerMeter.Value );

    /// <summary>
    /// A scale of 0 gives infinity, or NaN for a zero value, and that value reaches the constructor
    /// guard.
    /// </summary>
    public static OhmPerMeter operator/( OhmPerMeter ohmPerMeter, double scale ) => new( ohmPerMeter.Value / scale );

    /// <summary>
    /// This dimensionless ratio bypasses the constructor, so a zero divisor returns infinity or NaN
    /// unguarded.
    /// </summary>
    public static double operator/( OhmPerMeter left, OhmPerMeter right ) => left.Value / right.Value;
    /// <summary>
    /// Only strict &lt; and &gt; exist as operators. Inclusive or tolerant ordering uses the
    /// epsilon methods below.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator<( in OhmPerMeter left, in OhmPerMeter right ) => left.Value < right.Value;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator>( in OhmPerMeter left, in OhmPerMeter right ) => left.Value > right.Value;

    [Pure]
    public bool GreaterThan( OhmPerMeter other, OhmPerMeter epsilon ) => Value.Greater( other.Value, epsilon.Value );

    [Pure]
    public bool GreaterThanOrEqual( OhmPerMeter other, OhmPerMeter epsilon ) =>
        Value.GreaterOrEqual( other.Value, epsilon.Value );

    [Pure]
    public bool LessThan( OhmPerMeter other, OhmPerMeter epsilon ) =>
        Value.Less( other.Value, epsilon.Value );

    [Pure]
    public bool LessThanOrEqual( OhmPerMeter other, OhmPerMeter epsilon ) =>
        Value.LessOrEqual( other.Value, epsilon.Value );

    public override string ToString() => Value.ToString( CultureInfo.InvariantCulture );

    public bool Equals( OhmPerMeter other ) => Value.Equals( other.Value );

    public override bool Equals( object? obj ) => obj is OhmPerMeter other && Equals( other );

    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// Values equal within epsilon may still have different hash codes, because GetHashCode follows
    /// exact Equals.
    /// </summary>
    [Pure]
    public bool Equals( OhmPerMeter other, OhmPerMeter epsilon ) =>
        Value.EqualsWithEpsilon( other.Value, epsilon.Value );

    [Pure]
    public static OhmPerMeter Abs( OhmPerMeter ohmPerMeter ) => new( Math.Abs( ohmPerMeter.Value ) );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static OhmPerMeter Max( OhmPerMeter left, OhmPerMeter right ) => left.Value > right.Value ? left : right;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static OhmPerMeter Min( OhmPerMeter left, OhmPerMeter right ) => left.Value < right.Value ? left : right;
}
