/*
 * Computes an Area from a pipe profile type and a width and height. The formula for each profile
 * type is left to AreaCalculator.CalculateArea, and this function is exposed under the name Area.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class AreaFunction : ICustomFunction<PipeProfileType, Length, Length, Area>
    {
        #region ICustomFunction

        public string Name => "Area";

        public string Description => Strings.AreaDescription;

        public Area Evaluate(ExpressionEvaluationContext evaluationContext, PipeProfileType profileType, Length width, Length height)
        {
            // Height and width are checked before the calculator runs, so a null length fails here
            // with its argument name rather than inside CalculateArea.
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(width, nameof(width));

            return AreaCalculator.CalculateArea(profileType, width, height);
        }

        #endregion
    }
}
