/*
 * Holds a calendar month as a DateTime pinned to the first day at midnight, so equality, hashing
 * and ordering all come from that one normalized date and ignore the day and time of day. ToString
 * prints two-digit month and year in the invariant culture, for example March 2024 gives "03.24".
 * Every operator delegates to Equals or CompareTo.
 */
using System;
using System.Globalization;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Month year date.
/// </summary>
public readonly struct MonthYearDate : 
    IEquatable<MonthYearDate>,
    IComparable<MonthYearDate>
{
    /// <summary>
    /// Text format.
    /// </summary>
    public const string Format = "MM.yy";
    
    /// <summary>
    /// Write-protected date.
    /// </summary>
    public DateTime Date { get; }

    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="date">Date.</param>
    public MonthYearDate(DateTime date)
    {
        // Rebuilding from year and month alone drops day and time, so 2024-03-17 14:30 and
        // 2024-03-01 00:00 become the same value; without this, two dates in one month would
        // compare unequal.
        Date = new DateTime(date.Year, date.Month, 1);
    }

    /// <inheritdoc />
    public bool Equals(MonthYearDate other) => Date.Equals(other.Date);
    
    /// <inheritdoc />
    public int CompareTo(MonthYearDate other) => Date.CompareTo(other.Date);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is MonthYearDate other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => Date.GetHashCode();

    /// <inheritdoc />
    public override string ToString() => Date.ToString(Format, CultureInfo.InvariantCulture);
    
    /// <inheritdoc />
    public static bool operator ==(MonthYearDate left, MonthYearDate right) => left.Equals(right);

    /// <inheritdoc />
    public static bool operator !=(MonthYearDate left, MonthYearDate right) => !(left == right);

    /// <inheritdoc />
    public static bool operator <(MonthYearDate left, MonthYearDate right) => left.CompareTo(right) < 0;

    /// <inheritdoc />
    public static bool operator <=(MonthYearDate left, MonthYearDate right) => left.CompareTo(right) <= 0;

    /// <inheritdoc />
    public static bool operator >(MonthYearDate left, MonthYearDate right) => left.CompareTo(right) > 0;

    /// <inheritdoc />
    public static bool operator >=(MonthYearDate left, MonthYearDate right) => left.CompareTo(right) >= 0;
}
