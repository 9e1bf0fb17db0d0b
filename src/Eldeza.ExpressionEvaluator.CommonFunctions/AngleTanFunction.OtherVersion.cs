/*
 * Maps an Angle to a plain double through Angle.Tan and is exposed as AngleTan. Whatever Angle.Tan
 * does near its poles passes through to the caller unchanged.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// AngleTan function.
    /// </summary>
    [CustomFunction]
    public sealed class AngleTanFunction : ICustomFunction<Angle, double>
    {
        /// <inheritdoc/>
        public string Name => "AngleTan";

        /// <inheritdoc/>
        public string Description => Strings.AngleTanFunctionDescription;

        /// <inheritdoc/>
        public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
        {
            return Angle.Tan(angle);
        }
    }
}
