/*
 * Registers "HeightFromLevelMark", which gives the vertical offset of an instance from a level. It
 * returns the difference between the Z components of the translations of their two transformation
 * matrices, as a Meter.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CalculateHeightFromLevelMarkFunction : ICustomFunction<TransformationMatrix, TransformationMatrix, Meter>
{
    public string Name => "HeightFromLevelMark";
    public string Description => Strings.HeightFromLevelMarkDescription;

    public Meter Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix instanceTransformationMatrix,
        TransformationMatrix levelTransformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix);
        Guard.ThrowIf.Argument.IsNull(levelTransformationMatrix);

        // Instance Z minus level Z: an instance at Z 5 over a level at Z 2 yields 3, and a
        // negative result means the instance lies below the level.
        return instanceTransformationMatrix.Translation.Z - levelTransformationMatrix.Translation.Z;
    }
}
