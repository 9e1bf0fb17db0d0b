/*
 * Reads a plain double as an angle in degrees and returns it as a Radian value, exposed under the
 * name Degree.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Degree function.
    /// </summary>
    [CustomFunction]
    public sealed class DegreeFunction : ICustomFunction<double, Radian>
    {
        /// <inheritdoc/>
        public string Name => "Degree";

        /// <inheritdoc/>
        public string Description => Strings.DegreeDescription;

        /// <inheritdoc/>
        public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value)
        {
            // The conversion is left to ValueObjectsAccess.Radian.FromDegree, and the input is
            // passed without any range check, so values such as 720 or -90 go through as given.
            return ValueObjectsAccess.Radian.FromDegree(value);
        }
    }
}
