/*
 * Registers "AngleCos", which takes an Angle and returns its cosine as a plain double through
 * Angle.Cos, without using the evaluation context.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AngleCosFunction : ICustomFunction<Angle, double>
{
    public string Name => "AngleCos";
    public string Description => Strings.AngleCosFunctionDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
    {
        return Angle.Cos(angle);
    }
}
