/*
 * Turns a plain double into an Angle by delegating to Angle.Atan. The function is exposed as Atan,
 * and whatever Atan does with very large or infinite inputs comes straight through.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Atan function.
    /// </summary>
    [CustomFunction]
    public sealed class AtanFunction : ICustomFunction<double, Angle>
    {
        /// <inheritdoc/>
        public string Name => "Atan";

        /// <inheritdoc/>
        public string Description => Strings.AtanFunctionDescription;

        /// <inheritdoc/>
        public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
        {
            return Angle.Atan(value);
        }
    }
}
