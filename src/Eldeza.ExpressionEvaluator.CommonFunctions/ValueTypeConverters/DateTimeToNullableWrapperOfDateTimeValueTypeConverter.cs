/*
 * Wraps a plain DateTime in a NullableWrapperOfStruct so it fits where an optional date is
 * expected; the wrapper made here always holds a value.
 */
using System;
using Eldeza.CommonValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DateTimeToNullableWrapperOfDateTimeValueTypeConverter : ValueTypeConverter<DateTime, NullableWrapperOfStruct<DateTime>>
{
    public override NullableWrapperOfStruct<DateTime> Convert(ExpressionEvaluationContext context, DateTime from) =>
        new( from );
}
