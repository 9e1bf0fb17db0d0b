/*
 * Returns the Value text of a MultilineString as a plain string, line breaks included, after Guard
 * rejects a null argument.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class MultilineStringToStringValueTypeConverter : ValueTypeConverter<MultilineString, string>
{
    public override string Convert(ExpressionEvaluationContext context, MultilineString from)
    {
        Guard.ThrowIf.Argument.IsNull( from, nameof( from ) );

        return from.Value;
    }
}
