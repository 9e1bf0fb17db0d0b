/*
 * Reads the Z component of a transformation matrix's translation and returns it as a Meter. The
 * function is exposed as LevelElevationMark.
 */
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    public sealed class CalculateLevelElevationMarkFunction : ICustomFunction<TransformationMatrix, Meter>
    {
        #region ICustomFunction

        public string Name => "LevelElevationMark";

        public string Description => Strings.CalculateLevelElevationMarkDescription;

        public Meter Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix instanceTransformationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix, nameof(instanceTransformationMatrix));

            // The matrix's own translation Z is the whole answer, so a matrix at Z -3.0 yields
            // -3.0.
            return instanceTransformationMatrix.Translation.Z;
        }

        #endregion
    }
}
