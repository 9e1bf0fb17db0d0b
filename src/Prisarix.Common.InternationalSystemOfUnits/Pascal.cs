/*
 * Represents pressure in pascals as a double. Addition, subtraction, negation and scaling stay in
 * Pascal, and dividing by a Meter yields a PascalPerMeter gradient. Typed results are built
 * through the internal constructor, which applies the infinity/NaN guard, while Pascal / Pascal
 * gives a plain double. Comparison is either exact, through the operators, Equals and GetHashCode,
 * or tolerant, through the Prisarix.Extensions helpers.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct Pascal: IEquatable<Pascal>
{
    /// <summary>
    /// The bounds come from the shared constants. The constructor never checks against them, so
    /// sums can exceed them.
    /// </summary>
    public static readonly Pascal MaxValue = new( InternationalSystemOfUnitsConstants.Pascal.MaxValue );
    public static readonly Pascal MinValue = new( InternationalSystemOfUnitsConstants.Pascal.MinValue );
    /// <summary>
    /// 1e-6 Pa is available as a tolerance to pass to the epsilon methods below.
    /// </summary>
    public static readonly Pascal Epsilon  = new( 1e-06 );

    public static readonly Pascal Zero = new( 0 );

    internal readonly double Value;

    /// <summary>
    /// default(Pascal) bypasses this constructor and holds 0.
    /// </summary>
    internal Pascal( double value ) {
        Guard.ThrowIf.Argument.IsInfinityOrNaN( value );
        Value = value;
    }

    public static Pascal operator+( Pascal left, Pascal right ) => new( left.Value + right.Value );

    public static Pascal operator-( Pascal left, Pascal right ) => new( left.Value - right.Value );

    public static Pascal operator-( Pascal pascal ) => new( -pascal.Value );

    public static Pascal operator*( Pascal pascal, double scale ) => new( pascal.Value * scale );

    public static Pascal operator*( double scale, Pascal pascal ) => new( scale * pascal.Value );

    public static Pascal operator/( Pascal pascal, double scale ) => new( pascal.Value / scale );

    /// <summary>
    /// Returns a plain double outside the constructor, so a zero divisor yields infinity or NaN
    /// without a guard.
    /// </summary>
    public static double operator/( Pascal left, Pascal right ) => left.Value / right.Value;

    /// <summary>
    /// For example, 1000 Pa over 10 m gives 100 Pa/m. A zero-length Meter makes the quotient
    /// infinite before it reaches the PascalPerMeter constructor.
    /// </summary>
    public static PascalPerMeter operator/( Pascal pascal, Meter meter ) => new( pascal.Value / meter.Value );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator<( in Pascal left, in Pascal right ) => left.Value < right.Value;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator>( in Pascal left, in Pascal right ) => left.Value > right.Value;

    [Pure]
    public bool GreaterThan( Pascal other, Pascal epsilon ) => Value.Greater( other.Value, epsilon.Value );

    [Pure]
    public bool GreaterThanOrEqual( Pascal other, Pascal epsilon ) =>
        Value.GreaterOrEqual( other.Value, epsilon.Value );

    [Pure]
    public bool LessThan( Pascal other, Pascal epsilon ) => Value.Less( other.Value, epsilon.Value );

    [Pure]
    public bool LessThanOrEqual( Pascal other, Pascal epsilon ) => Value.LessOrEqual( other.Value, epsilon.Value );

    public override string ToString() => Value.ToString( CultureInfo.InvariantCulture );

    public bool Equals( Pascal other ) => Value.Equals( other.Value );

    public override bool Equals( object? obj ) => obj is Pascal other && Equals( other );

    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// GetHashCode matches only exact Equals, so this tolerant overload is not reflected in
    /// hashing.
    /// </summary>
    [Pure]
    public bool Equals( Pascal other, Pascal epsilon ) => Value.EqualsWithEpsilon( other.Value, epsilon.Value );

    [Pure]
    public static Pascal Abs( Pascal pascal ) => new( Math.Abs( pascal.Value ) );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static Pascal Max( Pascal left, Pascal right ) => left.Value > right.Value ? left : right;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static Pascal Min( Pascal left, Pascal right ) => left.Value < right.Value ? left : right;
}
