/*
 * Maps an Angle to a plain double through Angle.Cos, the opposite direction of Acos, which maps a
 * double to an Angle. The function is exposed as AngleCos and adds no checks of its own.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// AngleCos function.
    /// </summary>
    [CustomFunction]
    public sealed class AngleCosFunction : ICustomFunction<Angle, double>
    {
        /// <inheritdoc/>
        public string Name => "AngleCos";

        /// <inheritdoc/>
        public string Description => Strings.AngleCosFunctionDescription;

        /// <inheritdoc/>
        public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle)
        {
            return Angle.Cos(angle);
        }
    }
}
