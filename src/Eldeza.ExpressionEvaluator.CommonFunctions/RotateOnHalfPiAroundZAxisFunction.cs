/*
 * Exposes the zero-argument RotateOnHalfPiAroundZAxis formula function, which returns the identity
 * coordinate system rotated by Angle.HalfPi about Vector3.ZAxis.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class RotateOnHalfPiAroundZAxisFunction :
    ICustomFunction<TransformationMatrix>, IDocumentableFunction
{
    /// <summary>
    /// Built once, when the class is initialized, and returned by every call instead of being
    /// recomputed.
    /// </summary>
    private static readonly TransformationMatrix TargetTransformation =
        TransformationMatrix.Identity.RotateCoordinateSystem(in Vector3.ZAxis, Angle.HalfPi);

    public string Name => "RotateOnHalfPiAroundZAxis";

    public string Description => Resources.Strings.RotateOnHalfPiAroundZAxisDescription;

    /// <inheritdoc />
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext) =>
        TargetTransformation;
}
