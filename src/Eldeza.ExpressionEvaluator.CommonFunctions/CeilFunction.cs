/*
 * Registers "Ceil", which rounds a double up and casts the result to int; for example, 2.1 gives 3
 * and -2.1 gives -2.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CeilFunction : ICustomFunction<double, int>
{
    public string Name => "Ceil";
    public string Description => Strings.CeilDescription;

    public int Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        return (int)Math.Ceiling(value);
    }
}
