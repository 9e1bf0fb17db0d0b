/*
 * Returns the Z component of an instance transformation matrix's translation as a Meter, which is
 * its height measured from Z = 0.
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
    public sealed class CalculateHeightFromZeroMarkFunction : ICustomFunction<TransformationMatrix, Meter>
    {
        #region ICustomFunction

        public string Name => "HeightFromLevelMark";

        public string Description => Strings.HeightFromZeroMarkDescription;

        public Meter Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix instanceTransformationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix, nameof(instanceTransformationMatrix));

            // No level is subtracted, so this matches the level-relative result against a level
            // whose translation Z is 0; for example, Z 4.2 yields 4.2.
            return instanceTransformationMatrix.Translation.Z;
        }

        #endregion
    }
}
