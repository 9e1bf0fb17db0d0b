using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public sealed partial class ProjectionTransformationService
{
    /// <summary>
    /// With the projection shown, the model position is turned by the camera and laid onto the
    /// drawing plane; without it the position is the drawing's own.
    /// </summary>
    public Position3D Transform(in Position3D position)
    {
        if (!ShowProjection)
        {
            return position;
        }

        Position3D rotated = GetCameraRotation().Transform(in position);
        return _worldToZPlaneProjection.GetProjectionInPlane(in rotated);
    }

    /// <summary>
    /// The vector counterpart: turned by the camera (no translation) and flattened onto the plane.
    /// </summary>
    public Vector3 Transform(in Vector3 vector)
    {
        if (!ShowProjection)
        {
            return vector;
        }

        TransformationMatrixStruct rotation = GetCameraRotation();
        Vector3 xAxis = rotation.XAxis();
        Vector3 yAxis = rotation.YAxis();
        Vector3 zAxis = rotation.ZAxis();
        return new Vector3(
            vector.X * xAxis.X + vector.Y * yAxis.X + vector.Z * zAxis.X,
            vector.X * xAxis.Y + vector.Y * yAxis.Y + vector.Z * zAxis.Y,
            0);
    }
}
