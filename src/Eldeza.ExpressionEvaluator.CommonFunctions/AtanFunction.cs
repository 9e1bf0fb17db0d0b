/*
 * Registers "Atan", which turns a double into an Angle through Angle.Atan, so expressions get the
 * arc tangent as an Angle rather than a bare number.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AtanFunction : ICustomFunction<double, Angle>
{
    public string Name => "Atan";
    public string Description => Strings.AtanFunctionDescription;

    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        return Angle.Atan(value);
    }
}
