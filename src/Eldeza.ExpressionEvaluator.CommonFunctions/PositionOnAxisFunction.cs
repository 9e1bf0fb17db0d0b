/*
 * Exposes the PositionOnAxis formula function, which turns an axis given by interpolation points
 * and a TraceSegmentInterpolation, plus a Meter offset, into a TransformationMatrix. After a null
 * check on the point list, all the work is done by PositionOnAxisHelper.CalculateTransformation.
 */
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class PositionOnAxisFunction :
    ICustomFunction<TraceSegmentInterpolation, IReadOnlyList<Position3D>, Meter, TransformationMatrix>,
    IDocumentableFunction
{
    /// <inheritdoc />
    public string Name => "PositionOnAxis";

    /// <inheritdoc />
    public string Description => Resources.Strings.PositionOnAxisDescription;

    public TransformationMatrix Evaluate(
        ExpressionEvaluationContext evaluationContext,
        TraceSegmentInterpolation traceSegmentInterpolation,
        IReadOnlyList<Position3D> interpolationPoints,
        Meter offset)
    {
        // Only the point list is checked here; the interpolation kind and the offset go to the
        // helper unchanged.
        ThrowIf.Argument.IsNull(interpolationPoints, nameof(interpolationPoints));
        return PositionOnAxisHelper.CalculateTransformation(
            traceSegmentInterpolation,
            interpolationPoints,
            offset);
    }
}
