/*
 * Registers "LevelElevationMark", which reports the Z component of the given transformation
 * matrix's translation as a Meter.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class CalculateLevelElevationMarkFunction : ICustomFunction<TransformationMatrix, Meter>
{
    public string Name => "LevelElevationMark";
    public string Description => Strings.CalculateLevelElevationMarkDescription;

    public Meter Evaluate(ExpressionEvaluationContext evaluationContext,
        TransformationMatrix instanceTransformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformationMatrix);

        // Same computation as the zero-mark height: a matrix translated to Z 3.2 gives 3.2, and
        // one translated to Z -1 gives -1.
        return instanceTransformationMatrix.Translation.Z;
    }
}
