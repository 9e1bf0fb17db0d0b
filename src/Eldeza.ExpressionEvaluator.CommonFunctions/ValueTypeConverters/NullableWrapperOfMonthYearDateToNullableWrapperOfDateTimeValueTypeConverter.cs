/*
 * Converts an optional MonthYearDate to an optional DateTime by taking its Date property, and an
 * empty input gives an empty output.
 */
using System;
using Eldeza.CommonValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfMonthYearDateToNullableWrapperOfDateTimeValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<MonthYearDate>, NullableWrapperOfStruct<DateTime>>
{
    public override NullableWrapperOfStruct<DateTime> Convert( ExpressionEvaluationContext context,
                                                              NullableWrapperOfStruct<MonthYearDate> from )
    {
        var monthYearDate = from.Value;
        // The conditional yields null before monthYearDate.Value is read, because reading it on an
        // empty nullable would throw.
        DateTime? result = monthYearDate == null ? null : monthYearDate.Value.Date;

        return new NullableWrapperOfStruct<DateTime>(result);
    }
}
