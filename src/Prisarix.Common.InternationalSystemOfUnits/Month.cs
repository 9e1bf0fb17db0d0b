/*
 * Wraps a whole number of months as an int so it can be added, negated, compared and applied to
 * DateTime values. Month-to-Month arithmetic runs in a checked context and throws
 * OverflowException rather than wrapping. The DateTime operators pass the count to
 * DateTime.AddMonths.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct Month: IEquatable<Month>
{
    public static readonly Month MaxValue = new( int.MaxValue );
    public static readonly Month MinValue = new( int.MinValue );

    public static readonly Month Zero = new( 0 );

    internal readonly int Value;

    internal Month( int value ) => Value = value;

    /// <summary>
    /// The checked context makes MaxValue plus one month throw OverflowException instead of
    /// wrapping to a negative count.
    /// </summary>
    public static Month operator+( Month left, Month right ) => new( checked( left.Value + right.Value ) );

    public static Month operator-( Month left, Month right ) => new( checked( left.Value - right.Value ) );

    /// <summary>
    /// Negating MinValue throws here, because int has no positive counterpart to its minimum.
    /// </summary>
    public static Month operator-( Month month ) => new( checked( 0 - month.Value ) );

    /// <summary>
    /// AddMonths clamps the day to the length of the target month, so 31 January plus one month
    /// lands on the last day of February. It throws ArgumentOutOfRangeException when the result
    /// falls outside DateTime's range.
    /// </summary>
    public static DateTime operator+( Month month, DateTime dateTime ) => dateTime.AddMonths( month.Value );

    public static DateTime operator+( DateTime dateTime, Month month ) => dateTime.AddMonths( month.Value );

    public static DateTime operator-( DateTime dateTime, Month month ) => dateTime.AddMonths( -month.Value );

    public static bool operator>( Month left, Month right ) => left.Value > right.Value;

    public static bool operator<( Month left, Month right ) => left.Value < right.Value;

    public static bool operator>=( Month left, Month right ) => left.Value >= right.Value;

    public static bool operator<=( Month left, Month right ) => left.Value <= right.Value;

    public override string ToString() => Value.ToString( CultureInfo.InvariantCulture );

    public bool Equals( Month other ) => Value.Equals( other.Value );

    public override bool Equals( object? obj ) => obj is Month other && Equals( other );

    public override int GetHashCode() => Value.GetHashCode();

    [Pure]
    public static Month Abs( Month month ) => new( Math.Abs( month.Value ) );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static Month Max( Month left, Month right ) => left.Value > right.Value ? left : right;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Pure]
    public static Month Min( Month left, Month right ) => left.Value < right.Value ? left : right;
}
