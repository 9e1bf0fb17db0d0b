/*
 * Formats an optional date as two-digit day, two-digit month and four-digit year separated by
 * dots; an empty wrapper gives an empty string.
 */
using System;
using Eldeza.CommonValueObjects;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class NullableWrapperOfDateTimeToStringValueTypeConverter :
    ValueTypeConverter<NullableWrapperOfStruct<DateTime>, string>
{
    public override string Convert(ExpressionEvaluationContext context, NullableWrapperOfStruct<DateTime> from) =>
        from.Value?.ToString( "dd.MM.yyyy" ) ?? string.Empty;
}
