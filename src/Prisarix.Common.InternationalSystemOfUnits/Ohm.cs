/*
 * Represents electrical resistance in ohms as a double, with operators that keep results typed.
 * Ohms divided by metres give OhmPerMeter, ohms divided by OhmPerMeter give Meter, and ohms times
 * amperes give Volt. Each typed result is built through an internal constructor that first passes
 * the value to the infinity/NaN guard. Comparison is either exact, through the operators, Equals
 * and GetHashCode, or tolerant, through the Prisarix.Extensions helpers with a caller-chosen
 * epsilon.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct Ohm: IEquatable<Ohm>
{
    public static readonly Ohm  MaxValue = new( InternationalSystemOfUnitsConstants.Ohm.MaxValue );
    public static readonly Ohm  MinValue = new( InternationalSystemOfUnitsConstants.Ohm.MinValue );
    public static readonly Ohm  Epsilon  = new( 1e-6 );
    public static readonly Ohm  Zero     = new( 0 );
    /// <summary>
    /// This field is internal, so code in the same assembly reads the raw double directly. The
    /// operators below read Meter.Value and Ampere.Value the same way.
    /// </summary>
    internal readonly      double Value;

    /// <summary>
    /// default(Ohm) bypasses this constructor and holds 0.
    /// </summary>
    internal Ohm( double value ) {
        Guard.ThrowIf.Argument.IsInfinityOrNaN( value );
        Value = value;
    }

    public static Ohm operator+( Ohm left, Ohm right ) => new( left.Value + right.Value );

    public static Ohm operator-( Ohm left, Ohm right ) => new( left.Value - right.Value );

    public static Ohm operator-( Ohm ohm ) => new( -ohm.Value );

    public static Ohm operator*( Ohm ohm, double scale ) => new( ohm.Value * scale );

    public static Ohm operator*( double scale, Ohm ohm ) => new( scale * ohm.Value );

    /// <summary>
    /// A scale of 0 makes the quotient infinite, or NaN when the resistance is also 0. That value
    /// then reaches the constructor guard.
    /// </summary>
    public static Ohm operator/( Ohm ohm, double scale ) => new( ohm.Value / scale );

    /// <summary>
    /// Returns the dimensionless ratio as a plain double without passing through the constructor. A
    /// zero divisor therefore yields infinity or NaN with no guard.
    /// </summary>
    public static double operator/( Ohm left, Ohm right ) => left.Value / right.Value;

    /// <summary>
    /// For example, 1 Ω over 50 m gives 0.02 Ω/m.
    /// </summary>
    public static OhmPerMeter operator/( Ohm ohm, Meter meter ) => new( ohm.Value / meter.Value );

    public static Meter operator/( Ohm ohm, OhmPerMeter ohmPerMeter ) => new( ohm.Value / ohmPerMeter.Value );

    /// <summary>
    /// This is Ohm's law: 2 A through 5 Ω gives 10 V. Both operand orders compute the same product.
    /// </summary>
    public static Volt operator*( Ampere ampere, Ohm ohm ) => new( ampere.Value * ohm.Value );

    public static Volt operator*( Ohm ohm, Ampere ampere ) => new( ampere.Value * ohm.Value );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator<( in Ohm left, in Ohm right ) => left.Value < right.Value;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator>( in Ohm left, in Ohm right ) => left.Value > right.Value;

    [Pure]
    public bool GreaterThan( Ohm other, Ohm epsilon ) => Value.Greater( other.Value, epsilon.Value );

    [Pure]
    public bool GreaterThanOrEqual( Ohm other, Ohm epsilon ) =>
        Value.GreaterOrEqual( other.Value, epsilon.Value );

    [Pure]
    public bool LessThan( Ohm other, Ohm epsilon ) => Value.Less( other.Value, epsilon.Value );

    [Pure]
    public bool LessThanOrEqual( Ohm other, Ohm epsilon ) => Value.LessOrEqual( other.Value, epsilon.Value );

    public override string ToString() => Value.ToString( CultureInfo.InvariantCulture );

    public bool Equals( Ohm other ) => Value.Equals( other.Value );

    public override bool Equals( object? obj ) => obj is Ohm other && Equals( other );

    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// The tolerance has no effect on GetHashCode, which follows exact Equals only.
    /// </summary>
    [Pure]
    public bool Equals( Ohm other, Ohm epsilon ) => Value.EqualsWithEpsilon( other.Value, epsilon.Value );

    [Pure]
    public static Ohm Abs( Ohm ohm ) => new( Math.Abs( ohm.Value ) );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static Ohm Max( Ohm left, Ohm right ) => left.Value > right.Value ? left : right;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static Ohm Min( Ohm left, Ohm right ) => left.Value < right.Value ? left : right;
}
