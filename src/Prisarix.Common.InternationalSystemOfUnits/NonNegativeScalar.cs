/*
 * Holds a dimensionless double that the constructor runs through an infinity/NaN guard and a
 * negative-value guard before storing it. Only addition and multiplication are offered. Both build
 * their result through that constructor, so the same guards see every result. Ordering and
 * equality come in two forms: exact through Equals and GetHashCode, and tolerant through the
 * Prisarix.Extensions helpers with a caller-chosen epsilon.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct NonNegativeScalar: IEquatable<NonNegativeScalar>
{
    /// <summary>
    /// This is 2^53 − 1, the largest value up to which every integer is exactly representable as a
    /// double. The constructor never compares against it, so sums can exceed it.
    /// </summary>
    public static readonly NonNegativeScalar MaxValue  = new( 9.007199254740991e+15 );
    public static readonly NonNegativeScalar MinValue  = new( 0 );
    public static readonly NonNegativeScalar Epsilon   = new( 1e-6 );
    public static readonly NonNegativeScalar Zero      = new( 0 );
    private readonly       double            _value;

    /// <summary>
    /// default(NonNegativeScalar) skips this constructor, but it holds 0, which still satisfies the
    /// non-negative rule.
    /// </summary>
    internal NonNegativeScalar( double value ) {
        Guard.ThrowIf.Argument.IsInfinityOrNaN( value );
        Guard.ThrowIf.Argument.Negative( value );
        _value = value;
    }

    public static implicit operator double( NonNegativeScalar scalar ) => scalar._value;

    public static NonNegativeScalar operator+( NonNegativeScalar left, NonNegativeScalar right ) => new( left._value + right._value );

    /// <summary>
    /// A product such as 1e200 × 1e200 overflows to infinity, and that infinity reaches the
    /// constructor guard.
    /// </summary>
    public static NonNegativeScalar operator*( NonNegativeScalar left, NonNegativeScalar right ) => new( left._value * right._value );

    [Pure]
    public bool GreaterThan( NonNegativeScalar other, NonNegativeScalar epsilon ) =>
        _value.Greater( other._value, epsilon._value );

    [Pure]
    public bool GreaterThanOrEqual( NonNegativeScalar other, NonNegativeScalar epsilon ) =>
        _value.GreaterOrEqual( other._value, epsilon._value );

    [Pure]
    public bool LessThan( NonNegativeScalar other, NonNegativeScalar epsilon ) =>
        _value.Less( other._value, epsilon._value );

    [Pure]
    public bool LessThanOrEqual( NonNegativeScalar other, NonNegativeScalar epsilon ) =>
        _value.LessOrEqual( other._value, epsilon._value );

    /// <summary>
    /// The caller picks the tolerance, for example Epsilon (1e-6). GetHashCode agrees only with the
    /// exact Equals below, so values equal within epsilon may hash differently.
    /// </summary>
    [Pure]
    public bool Equals( NonNegativeScalar other, NonNegativeScalar epsilon ) =>
        _value.EqualsWithEpsilon( other._value, epsilon._value );

    public bool Equals( NonNegativeScalar other ) => _value.Equals( other._value );

    public override bool Equals( object? obj ) => obj is NonNegativeScalar other && Equals( other );

    public override int GetHashCode() => _value.GetHashCode();
}
