/*
 * Formats an int with the parameterless ToString, which follows the current culture's conventions.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class IntToStringValueTypeConverter : ValueTypeConverter<int, string>
{
    public override string Convert(ExpressionEvaluationContext context, int from) =>
        from.ToString();
}
