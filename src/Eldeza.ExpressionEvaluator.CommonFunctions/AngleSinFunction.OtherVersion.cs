/*
 * Maps an Angle to a plain double through Angle.Sin and is exposed as AngleSin. This is the
 * opposite direction of Asin, which maps a double to an Angle, and no checks are added here.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// AngleSin function.
    /// </summary>
    [CustomFunction]
    public sealed class AngleSinFunction : ICustomFunction<Angle, double>
    {
        /// <inheritdoc/>
        public string Name => "AngleSin";

        /// <inheritdoc/>
        public string Description => Strings.AngleSinFunctionDescription;

        /// <inheritdoc/>
        public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle value)
        {
            return Angle.Sin(value);
        }
    }
}
