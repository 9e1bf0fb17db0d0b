namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Порядок календарных интервалов.
/// </summary>
public static class CalendarTimeIntervalComparisonExtensions
{
    extension(CalendarTimeInterval)
    {
        public static bool operator >(CalendarTimeInterval left, CalendarTimeInterval right) => left.Month > right.Month;

        public static bool operator <(CalendarTimeInterval left, CalendarTimeInterval right) => left.Month < right.Month;
    }
}
