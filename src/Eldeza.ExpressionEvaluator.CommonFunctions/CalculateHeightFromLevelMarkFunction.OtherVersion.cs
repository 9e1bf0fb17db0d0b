/*
 * Gives an instance's Z offset relative to a level as a Meter, by comparing the Z parts of the
 * translations of the two transformation matrices. The function is exposed as HeightFromLevelMark.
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
    public sealed class CalculateHeightFromLevelMarkFunction : ICustomFunction<TransformationMatrix, TransformationMatrix, Meter>
    {
        #region ICustomFunction

        public string Name => "HeightFromLevelMark";

        public string Description => Strings.HeightFromLevelMarkDescription;

        public Meter Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix instanceTransformationMatrix, TransformationMatrix levelTransformationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix, nameof(instanceTransformationMatrix));
            Guard.ThrowIf.Argument.IsNull(levelTransformationMatrix, nameof(levelTransformationMatrix));

            // Only the translation Z of each matrix is read; the rest of each matrix plays no
            // part. For example, instance Z 7.5 and level Z 3.0 give 4.5, and an instance below
            // its level gives a negative result.
            return instanceTransformationMatrix.Translation.Z - levelTransformationMatrix.Translation.Z;
        }

        #endregion
    }
}
