using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// The axis walks of <see cref="TransitionMatrixFinder" />: the axis point nearest the target, its frame, and the
/// target read in that frame.
/// </summary>
public static partial class TransitionMatrixFinder
{
    /// <summary>
    /// A linear axis is the line from its first point to its last (as <see cref="PositionOnAxisHelper" /> walks it).
    /// </summary>
    private static TransformationMatrix TransitionMatrixFromLineAxis(TransformationMatrix targetTransformation,
        IReadOnlyList<Position3D> interpolationPoints, out Distance offset)
    {
        if (interpolationPoints.Count < 2)
        {
            offset = Distance.Zero;
            return targetTransformation;
        }

        var begin = interpolationPoints[0];
        var end = interpolationPoints[interpolationPoints.Count - 1];
        var axisFrame = ComputeTransformationOnLine(targetTransformation.Translation, begin, end, begin.DistanceTo(end),
            out offset);
        return axisFrame.Inverse() * targetTransformation;
    }

    /// <summary>
    /// An arc axis is walked segment by segment; the segment whose nearest point lies nearest the target wins (the first
    /// of equals), and the offset adds the lengths of the segments before it.
    /// </summary>
    private static TransformationMatrix TransitionMatrixFromCircularAxis(TransformationMatrix targetTransformation,
        IReadOnlyList<Position3D> interpolationPoints, out Distance offset)
    {
        offset = Distance.Zero;
        var target = targetTransformation.Translation;
        TransformationMatrix? nearestFrame = null;
        var nearestDistance = Meter.Zero;
        var walked = Distance.Zero;
        foreach (var segment in interpolationPoints.GetArcSegments())
        {
            var segmentLength = CurveLengthCalculator.ArcLength(new[] { segment.Left, segment.Current, segment.Right });
            var frame = HandleSegment(target, segment, segmentLength, out var segmentOffset);
            var distance = frame.Translation.DistanceTo(target).Meter;
            if (nearestFrame is null || distance.LessThan(nearestDistance, Meter.Epsilon))
            {
                nearestFrame = frame;
                nearestDistance = distance;
                offset = walked + segmentOffset;
            }

            walked += segmentLength;
        }

        return nearestFrame is null ? targetTransformation : nearestFrame.Inverse() * targetTransformation;
    }

    /// <summary>
    /// The frame at the point of the line (<paramref name="lineBegin" />, <paramref name="lineEnd" />) nearest
    /// <paramref name="target" />, kept within the segment, and that point's length from the line's begin.
    /// </summary>
    private static TransformationMatrix ComputeTransformationOnLine(Position3D target, Position3D lineBegin,
        Position3D lineEnd, Distance segmentLength, out Distance nearestPointOffset)
    {
        var parameter = segmentLength.Meter.Equals(Meter.Zero, Meter.Epsilon)
            ? 0
            : Math.Clamp(target.GetProjectionParameterAtLine(lineBegin, lineEnd), 0, 1);
        nearestPointOffset = Distance.CreateOrThrow(segmentLength.Meter * parameter);

        var walked = Distance.Zero;
        Guard.ThrowIf.Invariant.Failed(
            PositionOnAxisHelper.TryCalculatePositionOnLine(lineBegin, lineEnd, nearestPointOffset.Meter, ref walked,
                out var matrix),
            "Unable to compute position on line segment");
        return matrix;
    }
}
