/*
 * Unwraps an optional date. An empty wrapper is replaced by the current local time from
 * DateTime.Now, so the result for it changes from call to call.
 */
using System;
using Eldeza.CommonValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfDateTimeToDateTimeValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<DateTime>, DateTime>
{
    public override DateTime Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<DateTime> from) =>
        from.Value ?? DateTime.Now;
}
