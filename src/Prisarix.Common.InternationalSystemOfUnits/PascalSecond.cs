/*
 * Represents dynamic viscosity in pascal-seconds as a double. It supports addition, subtraction,
 * negation, scaling and a dimensionless ratio. Dividing by a KilogramPerCubicMeter density yields
 * a SquareMeterPerSecond kinematic viscosity. Typed results pass through the internal
 * constructor's infinity/NaN guard. Exact comparison uses the operators, Equals and GetHashCode,
 * while tolerant comparison delegates to the Prisarix.Extensions helpers with a caller-chosen
 * epsilon.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct PascalSecond: IEquatable<PascalSecond>
{
    /// <summary>
    /// The bounds are ±(2^53 − 1) and symmetric, so Abs(MinValue) equals MaxValue. The constructor
    /// does not check against them.
    /// </summary>
    public static readonly PascalSecond MaxValue = new( 9.007199254740991e+15 );
    public static readonly PascalSecond MinValue = new( -9.007199254740991e+15 );
    public static readonly PascalSecond Epsilon  = new( InternationalSystemOfUnitsConstants.PascalSecond.Epsilon );

    public static readonly PascalSecond Zero = new( 0 );

    internal readonly double Value;

    /// <summary>
    /// default(PascalSecond) bypasses this constructor and holds 0.
    /// </summary>
    internal PascalSecond( double value ) {
        Guard.ThrowIf.Argument.IsInfinityOrNaN( value );
        Value = value;
    }

    public static PascalSecond operator+( PascalSecond left, PascalSecond right ) => new( left.Value + right.Value );

    public static PascalSecond operator-( PascalSecond left, PascalSecond right ) => new( left.Value - right.Value );

    public static PascalSecond operator-( PascalSecond pascalSecond ) => new( -pascalSecond.Value );

    public static PascalSecond operator*( PascalSecond pascalSecond, double scale ) => new( pascalSecond.Value * scale );

    public static PascalSecond operator*( double scale, PascalSecond pascalSecond ) => new( scale * pascalSecond.Value );

    /// <summary>
    /// A scale of 0 gives infinity, or NaN for a zero value, and that value reaches the constructor
    /// guard.
    /// </summary>
    public static PascalSecond operator/( PascalSecond pascalSecond, double scale ) => new( pascalSecond.Value / scale );

    /// <summary>
    /// Returns a plain double outside the constructor, so a zero divisor yields infinity or NaN
    /// without a guard.
    /// </summary>
    public static double operator/( PascalSecond left, PascalSecond right ) => left.Value / right.Value;

    /// <summary>
    /// Dynamic viscosity over density gives kinematic viscosity: 0.001 Pa·s over 1000 kg/m³ is 1e-6
    /// m²/s. A zero density makes the quotient infinite or NaN before it reaches the
    /// SquareMeterPerSecond constructor.
    /// </summary>
    public static SquareMeterPerSecond operator/( PascalSecond left, KilogramPerCubicMeter right ) =>
        new( left.Value / right.Value );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator<( in PascalSecond left, in PascalSecond right ) => left.Value < right.Value;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator>( in PascalSecond left, in PascalSecond right ) => left.Value > right.Value;

    [Pure]
    public bool GreaterThan( PascalSecond other, PascalSecond epsilon ) =>
        Value.Greater( other.Value, epsilon.Value );

    [Pure]
    public bool GreaterThanOrEqual( PascalSecond other, PascalSecond epsilon ) =>
        Value.GreaterOrEqual( other.Value, epsilon.Value );

    [Pure]
    public bool LessThan( PascalSecond other, PascalSecond epsilon ) =>
        Value.Less( other.Value, epsilon.Value );

    [Pure]
    public bool LessThanOrEqual( PascalSecond other, PascalSecond epsilon ) =>
        Value.LessOrEqual( other.Value, epsilon.Value );

    public override string ToString() => Value.ToString( CultureInfo.InvariantCulture );

    public bool Equals( PascalSecond other ) => Value.Equals( other.Value );

    public override bool Equals( object? obj ) => obj is PascalSecond other && Equals( other );

    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// GetHashCode follows exact Equals only, so values equal within epsilon may hash differently.
    /// </summary>
    [Pure]
    public bool Equals( PascalSecond other, PascalSecond epsilon ) =>
        Value.EqualsWithEpsilon( other.Value, epsilon.Value );

    [Pure]
    public static PascalSecond Abs( PascalSecond pascal ) => new( Math.Abs( pascal.Value ) );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static PascalSecond Max( PascalSecond left, PascalSecond right ) =>
        left.Value > right.Value ? left : right;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static PascalSecond Min( PascalSecond left, PascalSecond right ) =>
        left.Value < right.Value ? left : right;
}
