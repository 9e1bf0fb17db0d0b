using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Календарный интервал в месяцах: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct CalendarTimeInterval : IEquatable<CalendarTimeInterval>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly CalendarTimeInterval Default = new(Month.Zero);

    private CalendarTimeInterval(Month month)
    {
        Month = month;
    }

    public Month Month { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static CalendarTimeInterval CreateOrThrow(Month value) =>
        value.Value >= 0 ? new CalendarTimeInterval(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(CalendarTimeInterval other) => Month.Equals(other.Month);

    public override bool Equals(object? obj) => obj is CalendarTimeInterval other && Equals(other);

    public override int GetHashCode() => Month.GetHashCode();

    public override string ToString() => Month.ToString();
}
