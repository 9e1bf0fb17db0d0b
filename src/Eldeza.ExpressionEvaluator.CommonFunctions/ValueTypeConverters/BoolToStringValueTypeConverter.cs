/*
 * Turns a bool into text for expressions by delegating to BoolToStringConverter; the evaluation
 * context is ignored.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class BoolToStringValueTypeConverter : ValueTypeConverter<bool, string>
{
    public override string Convert(ExpressionEvaluationContext context, bool from) =>
        BoolToStringConverter.Convert(from);
}
