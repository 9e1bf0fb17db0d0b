/*
 * Returns the Distance between two Position3D values, exposed under the name Distance. first is
 * the receiver and second is passed by readonly reference through in.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class DistanceFunction : ICustomFunction<Position3D, Position3D, Distance>
    {
        #region ICustomFunction

        public string Name => "Distance";

        public string Description => Strings.DistanceDescription;

        public Distance Evaluate(ExpressionEvaluationContext evaluationContext, Position3D first, Position3D second)
        {
            return first.DistanceTo(in second);
        }

        #endregion
    }
}
