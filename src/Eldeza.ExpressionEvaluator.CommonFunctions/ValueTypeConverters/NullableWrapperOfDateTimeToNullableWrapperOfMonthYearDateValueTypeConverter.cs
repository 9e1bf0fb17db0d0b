/*
 * Converts an optional DateTime to an optional MonthYearDate and keeps emptiness: an empty input
 * wrapper gives an empty output wrapper, otherwise the date goes to the MonthYearDate constructor.
 */
using System;
using Eldeza.CommonValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfDateTimeToNullableWrapperOfMonthYearDateValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<DateTime>, NullableWrapperOfStruct<MonthYearDate>>
{
    public override NullableWrapperOfStruct<MonthYearDate> Convert( ExpressionEvaluationContext context,
                                                                   NullableWrapperOfStruct<DateTime> from )
    {
        var date = from.Value;

        // This test must come first, since reading date.Value on an empty nullable would throw.
        if( date == null )
        {
            return new NullableWrapperOfStruct<MonthYearDate>(null);
        }

        return new NullableWrapperOfStruct<MonthYearDate>(new MonthYearDate( date.Value ));

    }
}
