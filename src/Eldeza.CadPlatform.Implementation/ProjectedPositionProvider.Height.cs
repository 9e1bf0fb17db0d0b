using Eldeza.MeshGeometry;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.CadPlatform.Implementation;

public sealed partial class ProjectedPositionProvider
{
    /// <summary>
    /// Only the camera rotation is applied, the counterpart of <see cref="DcsToWcs"/>: the point keeps
    /// the depth the rotation gives it, unlike the grounded variant, which lays it on the drawing.
    /// </summary>
    private static Position3D WcsToDcs(in Position3D wcsPosition,
        IDataCacheEntry<ISpaceDwgViewData> dataCacheEntry)
        => dataCacheEntry.GetProjectionTransformationMatrix().Transform(in wcsPosition);

    /// <summary>
    /// The grounded raw point moved along the camera direction to the last point's height: every
    /// point of that line shows at the same place of the drawing. A camera direction that does not
    /// climb (the ground plane seen edge-on) cannot lift it, and the grounded point is kept.
    /// </summary>
    private static Position3D GetWcsPointWithRestoredHeight(in Position3D wcsLastPoint,
        in Position3D wcsRawPoint, in Vector3 cameraDirection)
    {
        if (cameraDirection.Z.IsZero())
            return wcsRawPoint;

        var heightDifference = ValueObjectsAccess.Meter.ValueInMeter(wcsLastPoint.Z - wcsRawPoint.Z);
        var parameter = heightDifference / cameraDirection.Z;
        return Move(in wcsRawPoint, cameraDirection.X * parameter, cameraDirection.Y * parameter,
            cameraDirection.Z * parameter);
    }

    /// <summary>
    /// How far the mouse movement lies from the axis line on the drawing: the part of the movement
    /// across the axis, the same for the axis either way round.
    /// </summary>
    private static double DistanceToAxis(in Vector3 direction, in Vector3 axis)
    {
        var unitAxis = axis.Normalize();
        var along = direction.DotProduct(in unitAxis);
        var across = new Vector3(direction.X - unitAxis.X * along, direction.Y - unitAxis.Y * along,
            direction.Z - unitAxis.Z * along);
        return across.Length();
    }

    /// <summary>
    /// A snap along the world's Z keeps the last point's X and Y and takes the height by which the
    /// mouse moved along the Z axis as the drawing shows it (its image, flattened to the drawing's
    /// X and Y). The world's Z seen end-on shows no height, and the last point is kept.
    /// </summary>
    private static Position3D OrthoSnappedZ(in Position3D lastPoint, in Position3D rawPoint,
        in Position3D wcsLastPoint, in Position3D wcsRawPointWithRestoredHeight,
        in TransformationMatrixStruct wcsToDcsMatrix)
    {
        var zAxisOnDrawing = Ground(wcsToDcsMatrix.ZAxis());
        var squaredLength = zAxisOnDrawing.DotProduct(in zAxisOnDrawing);
        if (squaredLength.IsZero())
            return wcsLastPoint;

        var mouseMovement = Ground(rawPoint.Subtract(lastPoint));
        var height = mouseMovement.DotProduct(in zAxisOnDrawing) / squaredLength;
        return Move(in wcsLastPoint, 0, 0, height);
    }

    private static Position3D Move(in Position3D position, double x, double y, double z)
        => new(position.X + ValueObjectsAccess.Meter.FromMeter(x),
            position.Y + ValueObjectsAccess.Meter.FromMeter(y),
            position.Z + ValueObjectsAccess.Meter.FromMeter(z));
}
