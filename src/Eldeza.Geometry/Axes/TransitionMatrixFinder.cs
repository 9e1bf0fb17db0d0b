using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

public static partial class TransitionMatrixFinder
{
    /// <summary>
    /// Получает матрицу перехода от трансформированной <paramref name="targetTransformation" /> из локальной системы координат трассы к
    /// промежуточной системе координат, чтобы ось X промежуточной системы координат была направлена по касательной к оси
    /// и показывала направление, когда координата X растет.
    /// Начало координат будет находится на оси трассы. Положение начала координат определяется координатой Х
    /// </summary>
    /// <param name="targetTransformation">Матрица трансформационная точки присоединения</param>
    /// <param name="traceSegmentInterpolation">Тип интерполяция оси</param>
    /// <param name="interpolationPoints">Координаты точек, задающих интерполяцию оси</param>
    /// <param name="offset">Смещение точки трансформации матрицы вдоль оси</param>
    public static TransformationMatrix GetTransitionMatrixFromAxisNearestPoint(TransformationMatrix targetTransformation,
        TraceSegmentInterpolation traceSegmentInterpolation, IReadOnlyList<Position3D> interpolationPoints, out Distance offset)
    {
        Guard.ThrowIf.Argument.IsNull(targetTransformation);
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);
        
        // Any interpolation other than Linear or CircularArc throws.
        return traceSegmentInterpolation switch
        {
            TraceSegmentInterpolation.Linear => TransitionMatrixFromLineAxis(targetTransformation, interpolationPoints, out offset),
            TraceSegmentInterpolation.CircularArc => TransitionMatrixFromCircularAxis(targetTransformation, interpolationPoints, out offset),
            _ => throw new ArgumentOutOfRangeException(nameof(traceSegmentInterpolation), traceSegmentInterpolation, null)
        };
    }

    private static TransformationMatrix HandleSegment(Position3D target, (Position3D bp, Position3D cp, Position3D ep) segment,
        Distance segmentLength, out Distance nearestPointOffset)
    {
        // A segment that reduces to a line is treated as a straight segment, and the arc maths is
        // skipped.
        if (segment.TryOmitPointToLine(out var line))
        {
            return ComputeTransformationOnLine(target, line.Item1, line.Item2, segmentLength, out nearestPointOffset);
        }

        var (begin, center, end) = segment;
        nearestPointOffset = ArcHelper.LengthToNearestPointOnArc(target, begin, center, end);

        // Offsets at or beyond the segment length (within Epsilon) are clamped to the segment
        // length, keeping the point on the segment.
        if (nearestPointOffset.GreaterThanOrEqual(segmentLength, Distance.Epsilon))
        {
            nearestPointOffset = segmentLength;
        }

        // The accumulated offset starts at zero because only this single segment is walked.
        var lastOffset = Distance.Zero;

        // A failure to place the point on the arc throws instead of returning an unset matrix.
        Guard.ThrowIf.Invariant.Failed(
            PositionOnAxisHelper.TryCalculatePositionOnArcWithOffset(begin, center, end, nearestPointOffset.Meter,
                ref lastOffset,
                out var matrix),
            "Unable to compute position on arc segment");

        return matrix;
    }
}
