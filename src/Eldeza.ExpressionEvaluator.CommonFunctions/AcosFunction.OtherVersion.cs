/*
 * Turns a plain double into an Angle by delegating to Angle.Acos. The function is exposed as Acos,
 * and any check on whether the input lies in a valid domain is left to Angle.Acos.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Acos function.
    /// </summary>
    [CustomFunction]
    public sealed class AcosFunction : ICustomFunction<double, Angle>
    {
        /// <inheritdoc/>
        public string Name => "Acos";

        /// <inheritdoc/>
        public string Description => Strings.AcosFunctionDescription;

        /// <inheritdoc/>
        public Angle Evaluate(ExpressionEvaluationContext evaluationContext, double value)
        {
            return Angle.Acos(value);
        }
    }
}
