using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

namespace Eldeza.Geometry;

/// <summary>
/// The length of a trace axis, measured as <see cref="PositionOnAxisHelper" /> walks it: a linear axis from its first
/// point to its last, an arc axis through its (begin, middle, end) segments.
/// </summary>
public static class CurveLengthCalculator
{
    /// <summary>
    /// The length of the axis through <paramref name="interpolationPoints" /> joined by
    /// <paramref name="interpolation" />.
    /// </summary>
    public static Distance CalculateLength(IReadOnlyList<Position3D> interpolationPoints, TraceSegmentInterpolation interpolation)
    {
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        return interpolation switch
        {
            TraceSegmentInterpolation.Linear => LineLength(interpolationPoints),
            TraceSegmentInterpolation.CircularArc => ArcLength(interpolationPoints),
            _ => throw new ArgumentOutOfRangeException(nameof(interpolation), interpolation, null)
        };
    }

    /// <summary>
    /// The distance from the first point to the last; inner points are not on the line (fewer than two points: zero).
    /// </summary>
    public static Distance LineLength(IReadOnlyList<Position3D> interpolationPoints)
    {
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        return interpolationPoints.Count < 2
            ? Distance.Zero
            : interpolationPoints[0].DistanceTo(interpolationPoints[interpolationPoints.Count - 1]);
    }

    /// <summary>
    /// The sum of the arc segments' lengths: a segment with two coinciding points is the line between the others, three
    /// points on one line are two straight pieces.
    /// </summary>
    public static Distance ArcLength(IReadOnlyList<Position3D> interpolationPoints)
    {
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        var length = Distance.Zero;
        foreach (var segment in interpolationPoints.GetArcSegments())
        {
            if (segment.TryOmitPointToLine(out var line))
            {
                length += line.Left.DistanceTo(line.Right);
            }
            else if (CircleBy3PointsFinder.TryFind(segment.Left, segment.Current, segment.Right, out var circle))
            {
                length += ArcHelper.ArcLength(segment.Left, segment.Right, circle);
            }
            else
            {
                length += segment.Left.DistanceTo(segment.Current) + segment.Current.DistanceTo(segment.Right);
            }
        }

        return length;
    }
}
