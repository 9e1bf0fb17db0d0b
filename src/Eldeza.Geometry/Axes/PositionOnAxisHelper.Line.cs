using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// The straight pieces of <see cref="PositionOnAxisHelper" />: the frame at an offset along a line.
/// </summary>
public static partial class PositionOnAxisHelper
{
    /// <summary>
    /// Walks the line from <paramref name="firstPoint" /> to <paramref name="secondPoint" /> after
    /// <paramref name="currentLength" /> already walked: false, with the line's length added, while the offset lies
    /// beyond it; else the frame at the offset: its origin on the line, X along the line, Z as near the world Z as the
    /// line allows (Y = Z × X), as <see cref="ArcHelper.PositionOnArc" /> frames an arc in the world XY plane.
    /// </summary>
    internal static bool TryCalculatePositionOnLine(Position3D firstPoint, Position3D secondPoint, Meter offset,
        ref Distance currentLength, out TransformationMatrix transformationMatrix)
    {
        transformationMatrix = TransformationMatrix.Identity;
        var lineLength = firstPoint.DistanceTo(secondPoint);
        var walked = currentLength;
        currentLength += lineLength;
        if (currentLength.Meter.LessThan(offset, Meter.Epsilon))
        {
            return false;
        }

        var direction = ArcHelper.Direction(firstPoint, secondPoint);
        var alongLine = ValueObjectsAccess.Meter.ValueInMeter(offset) - ValueObjectsAccess.Meter.ValueInMeter(walked.Meter);
        transformationMatrix = FrameOnLine(ArcHelper.Offset(firstPoint, direction, alongLine), direction);
        return true;
    }

    /// <summary>
    /// The frame at <paramref name="origin" /> whose X axis is <paramref name="direction" />: its Z axis is the world Z
    /// made normal to X (the world Y for a vertical line), and Y = Z × X; a zero direction gives the world axes.
    /// </summary>
    internal static TransformationMatrix FrameOnLine(Position3D origin, Vector3 direction)
    {
        if (direction.IsZero())
        {
            return new TransformationMatrix(origin, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        }

        // Eldeza.Geometry's plane frame puts Z along the normal, X and Y in the plane (X horizontal); turned so its Z becomes X.
        var plane = direction.PlaneToWorld();
        return new TransformationMatrix(origin, plane.ZAxis(), plane.XAxis(), plane.YAxis());
    }
}
