using System;
using System.Globalization;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Year date.
/// </summary>
public readonly struct YearDate : IEquatable<YearDate>
{
    /// <summary>
    /// Text format.
    /// </summary>
    public const string Format = "yyyy";

    /// <summary>
    /// Write-protected date: the first day of the year.
    /// </summary>
    public DateTime Date { get; }

    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="date">Date.</param>
    public YearDate(DateTime date)
    {
        // Month, day and time are dropped, so any two instants in the same year are equal.
        Date = new DateTime(date.Year, 1, 1);
    }

    /// <inheritdoc />
    public bool Equals(YearDate other) => Date.Equals(other.Date);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is YearDate other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => Date.GetHashCode();

    /// <inheritdoc />
    public override string ToString() => Date.ToString(Format, CultureInfo.InvariantCulture);
}
