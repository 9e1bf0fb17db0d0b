/*
 * Exposes the RotateAroundZAxis formula function, which builds a matrix by rotating the identity
 * coordinate system about Vector3.ZAxis by the given Angle.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class RotateAroundZAxisFunction :
    ICustomFunction<Angle, TransformationMatrix>, IDocumentableFunction
{
    public string Name => "RotateAroundZAxis";

    public string Description => Resources.Strings.RotateAroundZAxisDescription;

    /// <summary>
    /// A new matrix is computed on each call, unlike the fixed-angle rotation functions, which
    /// build theirs once.
    /// </summary>
    public TransformationMatrix Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle) =>
        TransformationMatrix.Identity.RotateCoordinateSystem(in Vector3.ZAxis, angle);
}
