/*
 * Turns a plain double into an Angle by delegating to Angle.Asin. The function is exposed as Asin,
 * and any domain check on the input is left to Angle.Asin.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Asin function.
    /// </summary>
    [CustomFunction]
    public sealed class AsinFunction : ICustomFunction<double, Angle>
    {
        /// <inheritdoc/>
        public string Name => "Asin";

        /// <inheritdoc/>
        public string Description => Strings.AsinFunctionDescription;

        /// <inheritdoc/>
        public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
        {
            return Angle.Asin(value);
        }
    }
}
