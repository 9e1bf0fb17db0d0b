/*
 * Axis representation that draws, bounds and makes grips for an axis by checking its arguments for
 * null and handing the axis's interpolation points to the circular-arc methods it inherits.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

[AxisRepresentation]
internal sealed class CircularArcAxisRepresentation : CircularArcRepresentation, IAxisRepresentation
{
    /// <summary>
    /// Trace segments of this axis are interpolated by circular arcs.
    /// </summary>
    public TraceSegmentInterpolation TraceSegmentInterpolation => TraceSegmentInterpolation.CircularArc;

    public BoundingBox3D GetBoundBox(IAxis axis)
    {
        Guard.ThrowIf.Argument.IsNull(axis);

        return GetBoundBox(axis.InterpolationPoints);
    }

    public void Draw(IAxis axis, IGiGeometry geometry)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(geometry);

        Draw(axis.InterpolationPoints, geometry);
    }

    public void Draw(IAxis axis, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(geometry);
        Guard.ThrowIf.Argument.IsNull(grip);

        Draw(axis.InterpolationPoints, geometry, grip, offset);
    }

    public IReadOnlyList<AxisCustomGripData> GetGripPoints(
        IAxis axis,
        TransformationMatrix ownerTransformation,
        IReadOnlyList<InstanceGrip> grips)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(ownerTransformation);
        Guard.ThrowIf.Argument.IsNull(grips);

        IReadOnlyList<Position3D> interpolationPoints = axis.InterpolationPoints;

        // Fewer than two interpolation points make no segment, so no grip data is produced.
        if (interpolationPoints.Count < 2)
        {
            return [];
        }

        // The lambda turns each grip, its arrow direction and its arrow-tip flag from the
        // inherited grip builder into axis grip data.
        return GetGripDatas(interpolationPoints, ownerTransformation, grips,
            (grip, arrowDirection, isArrowTip) => new AxisCustomGripData(grip, arrowDirection, isArrowTip));
    }
}
