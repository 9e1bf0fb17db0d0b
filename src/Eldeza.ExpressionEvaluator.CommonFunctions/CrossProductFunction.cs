/*
 * Registers "CrossProduct", which returns first.CrossProduct(second) for two Vector3 values; the
 * first argument is the receiver, so the argument order is significant.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CrossProductFunction : ICustomFunction<Vector3, Vector3, Vector3>
{
    public string Name => "CrossProduct";
    public string Description => Strings.CrossProductDescription;

    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 first, Vector3 second)
    {
        return first.CrossProduct(in second);
    }
}
