/*
 * Exposes the zero-argument RotateOnPiAroundYAxis formula function, which returns the identity
 * coordinate system rotated by Angle.Pi about Vector3.YAxis.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class RotateOnPiAroundYAxisFunction :
    ICustomFunction<TransformationMatrix>, IDocumentableFunction
{
    /// <summary>
    /// Computed once in the static initializer and returned by each call rather than rebuilt.
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation =
        TransformationMatrix.Identity.RotateCoordinateSystem(in Vector3.YAxis, Angle.Pi);

    public string Name => "RotateOnPiAroundYAxis";

    public string Description => Resources.Strings.RotateOnPiAroundYAxisDescription;

    /// <inheritdoc />
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext) =>
        TargetTransformation;
}
