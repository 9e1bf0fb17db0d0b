/*
 * Converts a nullable YearDate wrapper back to a nullable DateTime wrapper through the YearDate's
 * Date. The null-conditional operator carries a missing YearDate through as a null DateTime.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class NullableWrapperOfYearDateToNullableWrapperOfDateTimeValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<YearDate>, NullableWrapperOfStruct<DateTime>>
    {
        public override NullableWrapperOfStruct<DateTime> Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<YearDate> from)
            => new NullableWrapperOfStruct<DateTime>(from.Value?.Date);
    }
}
