/*
 * Formats a Guid in the "D" form: 32 hex digits in hyphenated groups of 8-4-4-4-12.
 */
using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class GuidToStringValueTypeConverter : ValueTypeConverter<Guid, string>
{
    public override string Convert(ExpressionEvaluationContext context, Guid from) =>
        from.ToString("D");
}
