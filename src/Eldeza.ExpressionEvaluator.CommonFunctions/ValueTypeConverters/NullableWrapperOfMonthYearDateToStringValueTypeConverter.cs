/*
 * Uses MonthYearDate's own ToString for the text, and an empty string when the wrapper holds no
 * value.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfMonthYearDateToStringValueTypeConverter : ValueTypeConverter<NullableWrapperOfStruct<MonthYearDate>, string>
{
    public override string Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<MonthYearDate> from) =>
        from.Value?.ToString() ?? string.Empty;
}
