/*
 * Turns a nullable YearDate wrapper into text with ToString. A missing value, or a null from
 * ToString, becomes an empty string, so the result is never null.
 */
using Eldeza.CommonValueObjects;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
    [ValueTypeConverter]
    internal sealed class NullableWrapperOfYearDateToStringValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<YearDate>, string>
    {
        public override string Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<YearDate> from)
            => from.Value?.ToString() ?? string.Empty;
    }
}
