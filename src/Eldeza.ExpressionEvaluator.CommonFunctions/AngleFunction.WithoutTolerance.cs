/*
 * Measures the angle between two Vector3 values and returns it as an Angle, exposed under the name
 * Angle.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Angle function.
    /// </summary>
    [CustomFunction]
    public sealed class AngleFunction : ICustomFunction<Vector3, Vector3, Angle>
    {
        #region ICustomFunction

        /// <inheritdoc/>
        public string Name => "Angle";

        /// <inheritdoc/>
        public string Description => Strings.AngleDescription;

        /// <inheritdoc/>
        public Angle Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 first, Vector3 second)
        {
            // first is the receiver and second is passed by readonly reference through in; how
            // zero-length vectors are handled is up to AngleTo.
            return first.AngleTo(in second);
        }

        #endregion
    }
}
