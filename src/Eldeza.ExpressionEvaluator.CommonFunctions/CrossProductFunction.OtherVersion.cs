/*
 * Exposes Vector3.CrossProduct as the CrossProduct function. Operand order is kept, with first as
 * the receiver and second passed by readonly reference.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class CrossProductFunction : ICustomFunction<Vector3, Vector3, Vector3>
    {
        #region ICustomFunction

        public string Name => "CrossProduct";

        public string Description => Strings.CrossProductDescription;

        public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 first, Vector3 second)
        {
            return first.CrossProduct(in second);
        }

        #endregion
    }
}
