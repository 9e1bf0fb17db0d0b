/*
 * Represents a pressure gradient in pascals per metre as a double. Multiplying by a Meter in
 * either order recovers a Pascal, the reverse of Pascal / Meter. Other arithmetic stays in
 * PascalPerMeter, except the ratio of two gradients, which is a plain double. Typed results go
 * through the internal constructor's infinity/NaN guard. The epsilon comparisons delegate to the
 * Prisarix.Extensions helpers with the tolerance the caller supplies.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct PascalPerMeter: IEquatable<PascalPerMeter>
{
    /// <summary>
    /// The bounds are ±(2^53 − 1) and symmetric, so Abs(MinValue) equals MaxValue. The constructor
    /// does not enforce them.
    /// </summary>
    public static readonly PascalPerMeter MaxValue = new( 9.007199254740991e+15 );
    public static readonly PascalPerMeter MinValue = new( -9.007199254740991e+15 );
    public static readonly PascalPerMeter Epsilon  = new( InternationalSystemOfUnitsConstants.PascalPerMeter.Epsilon );

    public static readonly PascalPerMeter Zero = new( 0 );

    internal readonly double Value;

    /// <summary>
    /// default(PascalPerMeter) skips this constructor and holds 0.
    /// </summary>
    internal PascalPerMeter( double value ) {
        Guard.ThrowIf.Argument.IsInfinityOrNaN( value );
        Value = value;
    }

    public static PascalPerMeter operator+( PascalPerMeter left, PascalPerMeter right ) => new( left.Value + right.Value );

    public static PascalPerMeter operator-( PascalPerMeter left, PascalPerMeter right ) => new( left.Value - right.Value );

    public static PascalPerMeter operator-( PascalPerMeter pascal ) => new( -pascal.Value );

    public static PascalPerMeter operator*( PascalPerMeter pascal, double scale ) => new( pascal.Value * scale );

    public static PascalPerMeter operator*( double scale, PascalPerMeter pascal ) => new( scale * pascal.Value );

    /// <summary>
    /// 100 Pa/m over 10 m gives 1000 Pa, reversing the Pascal / Meter example. The product is
    /// passed to Pascal's constructor guard.
    /// </summary>
    public static Pascal operator *( PascalPerMeter pascalPerMeter, Meter meter ) => new( pascalPerMeter.Value * meter.Value );

    public static Pascal operator *( Meter meter, PascalPerMeter pascalPerMeter ) => new( meter.Value * pascalPerMeter.Value );

    /// <summary>
    /// A scale of 0 gives infinity, or NaN for a zero gradient, and that value reaches the
    /// constructor guard.
    /// </summary>
    public static PascalPerMeter operator/( PascalPerMeter pascal, double scale ) =>
        new( pascal.Value / scale );

    /// <summary>
    /// This dimensionless ratio skips the constructor, so a zero divisor returns infinity or NaN
    /// unguarded.
    /// </summary>
    public static double operator/( PascalPerMeter left, PascalPerMeter right ) => left.Value / right.Value;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator<( in PascalPerMeter left, in PascalPerMeter right ) => left.Value < right.Value;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool operator>( in PascalPerMeter left, in PascalPerMeter right ) => left.Value > right.Value;

    /// <summary>
    /// The caller supplies the tolerance, for example the Epsilon field taken from the shared
    /// constants.
    /// </summary>
    [Pure]
    public bool GreaterThan( PascalPerMeter other, PascalPerMeter epsilon ) =>
        Value.Greater( other.Value, epsilon.Value );

    [Pure]
    public bool GreaterThanOrEqual( PascalPerMeter other, PascalPerMeter epsilon ) =>
        Value.GreaterOrEqual( other.Value, epsilon.Value );

    [Pure]
    public bool LessThan( PascalPerMeter other, PascalPerMeter epsilon ) =>
        Value.Less( other.Value, epsilon.Value );

    [Pure]
    public bool LessThanOrEqual( PascalPerMeter other, PascalPerMeter epsilon ) =>
        Value.LessOrEqual( other.Value, epsilon.Value );

    public override string ToString() => Value.ToString( CultureInfo.InvariantCulture );

    public bool Equals( PascalPerMeter other ) => Value.Equals( other.Value );

    public override bool Equals( object? obj ) => obj is PascalPerMeter other && Equals( other );

    public override int GetHashCode() => Value.GetHashCode();

    /// <summary>
    /// Values equal within epsilon can hash differently, because GetHashCode follows exact Equals
    /// only.
    /// </summary>
    [Pure]
    public bool Equals( PascalPerMeter other, PascalPerMeter epsilon ) =>
        Value.EqualsWithEpsilon( other.Value, epsilon.Value );

    [Pure]
    public static PascalPerMeter Abs( PascalPerMeter pascal ) => new( Math.Abs( pascal.Value ) );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static PascalPerMeter Max( PascalPerMeter left, PascalPerMeter right ) => left.Value > right.Value ? left : right;

    /// <summary>
    /// When the values are equal, the right argument is returned.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static PascalPerMeter Min( PascalPerMeter left, PascalPerMeter right ) =>
        left.Value < right.Value ? left : right;
}
