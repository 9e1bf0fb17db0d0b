/*
 * Registers "AngleTan", which takes an Angle and returns its tangent as a plain double through
 * Angle.Tan, without using the evaluation context.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AngleTanFunction : ICustomFunction<Angle, double>
{
    public string Name => "AngleTan";
    public string Description => Strings.AngleTanFunctionDescription;

    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
    {
        return Angle.Tan(angle);
    }
}
