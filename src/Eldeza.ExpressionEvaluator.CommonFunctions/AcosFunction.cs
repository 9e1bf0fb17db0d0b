/*
 * Registers "Acos", which turns a double into an Angle through Angle.Acos, so expressions get the
 * arc cosine as an Angle rather than a bare number.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AcosFunction : ICustomFunction<double, Angle>
{
    public string Name => "Acos";
    public string Description => Strings.AcosFunctionDescription;

    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        return Angle.Acos(value);
    }
}
