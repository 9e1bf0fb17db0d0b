/*
 * Formats a double with up to three decimals in the current culture: 1.23456 gives 1.235, -2.5
 * gives -2.5 and zero gives 0.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class DoubleToStringValueTypeConverter : ValueTypeConverter<double, string>
{
    public override string Convert(ExpressionEvaluationContext context, double from) =>
        from.ToString("0.###;-0.###;0");
}
