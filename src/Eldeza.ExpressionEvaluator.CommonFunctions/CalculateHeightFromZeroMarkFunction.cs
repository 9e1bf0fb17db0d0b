/*
 * Returns the Z component of an instance's transformation matrix translation as a Meter, which is
 * its height measured from Z zero rather than from a level.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CalculateHeightFromZeroMarkFunction : ICustomFunction<TransformationMatrix, Meter>
{
    public string Name => "HeightFromLevelMark";
    public string Description => Strings.HeightFromZeroMarkDescription;

    public Meter Evaluate(ExpressionEvaluationContext evaluationContext,
        TransformationMatrix instanceTransformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix);

        // No level Z is subtracted here, unlike the level-based height function, so a matrix
        // translated to Z 4.5 simply gives 4.5.
        return instanceTransformationMatrix.Translation.Z;
    }
}
