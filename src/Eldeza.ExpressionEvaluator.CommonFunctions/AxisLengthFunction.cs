/*
 * Registers "AxisLength", which measures a curve through a list of Position3D points. The points
 * are joined according to the given TraceSegmentInterpolation, and the length is returned as a
 * Distance by CurveLengthCalculator.
 */
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class AxisLengthFunction : ICustomFunction<TraceSegmentInterpolation, IReadOnlyList<Position3D>, Distance>
{
    public string Name => "AxisLength";
    public string Description => Strings.AxisLenghtDescription;

    public Distance Evaluate(ExpressionEvaluationContext evaluationContext,
        TraceSegmentInterpolation traceSegmentInterpolation, IReadOnlyList<Position3D> interpolationPoints)
    {
        // The point list is null-checked before it is handed to CurveLengthCalculator.
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        return CurveLengthCalculator.CalculateLength(interpolationPoints, traceSegmentInterpolation);
    }
}
