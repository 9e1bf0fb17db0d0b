using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public readonly partial struct WorldToZPlaneProjection
{
    /// <summary>
    /// Moves the position into the plane's frame, takes the offset off and drops the coordinate
    /// along the plane's normal.
    /// </summary>
    private static Position3D GetProjectionInPlane(
        in Position3D offset,
        in TransformationMatrixStruct worldToPlaneTransform,
        in Position3D position)
    {
        Position3D inPlane = worldToPlaneTransform.Transform(in position);
        return new Position3D(inPlane.X - offset.X, inPlane.Y - offset.Y, Meter.Zero);
    }
}
