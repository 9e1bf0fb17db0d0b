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

    /// <summary>
    /// A point of the drawing taken back through the camera into the model; without the projection
    /// the drawing is the model's own.
    /// </summary>
    public Position3D InverseCameraRotation(in Position3D position)
    {
        return ShowProjection ? GetCameraRotation().Inverse().Transform(in position) : position;
    }

    /// <summary>
    /// The vector counterpart: turned back by the camera's axes only.
    /// </summary>
    public SpaceVector InverseCameraRotation(in SpaceVector vector)
    {
        if (!ShowProjection)
        {
            return vector;
        }

        Position3D turned = GetCameraRotation().WithoutTranslation().Inverse()
            .Transform(new Position3D(vector.X, vector.Y, vector.Z));
        return new SpaceVector(turned.X, turned.Y, turned.Z);
    }

    /// <summary>
    /// A world matrix that first turns a model point by the camera, as the drawing shows it.
    /// </summary>
    public TransformationMatrixStruct RotateWorldUsingCameraTransformation(in TransformationMatrixStruct worldMatrix)
    {
        return ShowProjection ? (TransformationMatrix)worldMatrix * GetCameraRotation() : worldMatrix;
    }

    /// <summary>
    /// A transformation of the drawing given in the model's (initial) coordinate system: undone
    /// camera, the transformation, the camera again.
    /// </summary>
    public TransformationMatrixStruct TransformationInInitialCoordinateSystem(in TransformationMatrixStruct matrix)
    {
        if (!ShowProjection)
        {
            return matrix;
        }

        TransformationMatrixStruct camera = GetCameraRotation();
        return (TransformationMatrix)camera.Inverse() * matrix * camera;
    }
}
