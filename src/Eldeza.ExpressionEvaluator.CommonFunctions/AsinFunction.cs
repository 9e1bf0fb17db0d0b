/*
 * Registers "Asin", which turns a double into an Angle through Angle.Asin, so expressions get the
 * arc sine as an Angle rather than a bare number.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AsinFunction : ICustomFunction<double, Angle>
{
    public string Name => "Asin";
    public string Description => Strings.AsinFunctionDescription;

    public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
    {
        return Angle.Asin(value);
    }
}
