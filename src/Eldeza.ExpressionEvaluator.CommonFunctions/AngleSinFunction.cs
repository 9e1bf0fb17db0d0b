/*
 * Registers "AngleSin", which takes an Angle and returns its sine as a plain double through
 * Angle.Sin, without using the evaluation context.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AngleSinFunction : ICustomFunction<Angle, double>
{
    public string Name => "AngleSin";
    public string Description => Strings.AngleSinFunctionDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle value)
    {
        return Angle.Sin(value);
    }
}
