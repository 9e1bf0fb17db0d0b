/*
 * Wraps a Month quantity into a CalendarTimeInterval via CalendarTimeInterval.CreateOrThrow,
 * leaving any validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MonthToCalendarTimeIntervalValueTypeConverter : ValueTypeConverter<Month, CalendarTimeInterval>
{
    public override CalendarTimeInterval Convert(ExpressionEvaluationContext context, Month month) => 
        CalendarTimeInterval.CreateOrThrow( month );
}
