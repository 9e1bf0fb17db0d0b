/*
 * Exposes the SubAxis formula function. It takes an axis given as points with an interpolation
 * kind, passes these with the begin and end offsets to SubAxisHelper.SubAxis, and returns the
 * point list that helper produces.
 */
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class SubAxisFunction :
    ICustomFunction<IReadOnlyList<Position3D>, TraceSegmentInterpolation, Distance, Distance,
        IReadOnlyList<Position3D>>, IDocumentableFunction
{
    public string Name => "SubAxis";

    public string Description => Resources.Strings.SubAxisDescription;

    public IReadOnlyList<Position3D> Evaluate(
        ExpressionEvaluationContext evaluationContext,
        IReadOnlyList<Position3D> points,
        TraceSegmentInterpolation interpolation,
        Distance beginOffset,
        Distance endOffset)
    {
        // Only the point list is null-checked here; the interpolation and both offsets go straight
        // to the helper.
        ThrowIf.Argument.IsNull(points, nameof(points));
        return SubAxisHelper.SubAxis(points, interpolation, beginOffset, endOffset);
    }
}
