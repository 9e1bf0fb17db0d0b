/*
 * Exposes the absolute value of a double to expressions under the name "Abs" by delegating to
 * Math.Abs, and ignores the evaluation context.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AbsFunction : ICustomFunction<double, double>
{
    public string Name => "Abs";
    public string Description => Strings.AbsDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        return Math.Abs(value);
    }
}
