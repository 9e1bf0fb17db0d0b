/*
 * Adapts a CAD viewport to IGiViewport by converting between the CAD side and this model's units
 * with a fixed scale. Transforms, points and corners go through the reciprocal of the scale, while
 * pixel density goes through the scale itself. Directions and line-type factors pass through
 * unchanged.
 */
using Eldeza.CadGeometryConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

internal sealed class GiViewport : IGiViewport
{
    private readonly Prisarix.CadInterop.Objects.Primitives.IGiViewport _giViewport;
    private readonly double _scale;
    private readonly double _reverseScale;

    internal GiViewport(Prisarix.CadInterop.Objects.Primitives.IGiViewport giViewport, PositiveScalar scale)
    {
        Guard.ThrowIf.Argument.IsNull(giViewport);
        _giViewport = giViewport;
        _scale = (double)scale;
        // Computed once so every conversion reuses it; a scale of 1000 gives 0.001.
        _reverseScale = 1 / _scale;
    }

    public TransformationMatrixStruct GetModelToEyeTransform()
    {
        var modelToEyeTransform = _giViewport.GetModelToEyeTransform();
        return modelToEyeTransform.ToMatrix(_reverseScale);
    }

    public TransformationMatrixStruct GetEyeToModelTransform()
    {
        var eyeToModelTransform = _giViewport.GetEyeToModelTransform();
        return eyeToModelTransform.ToMatrix(_reverseScale);
    }

    public TransformationMatrixStruct GetWorldToEyeTransform()
    {
        var worldToEyeMatrix = _giViewport.GetWorldToEyeTransform();
        return worldToEyeMatrix.ToMatrix(_reverseScale);
    }

    public TransformationMatrixStruct GetEyeToWorldTransform()
    {
        var eyeToWorldMatrix = _giViewport.GetEyeToWorldTransform();
        return eyeToWorldMatrix.ToMatrix(_reverseScale);
    }

    public (ScalarPerMeter XScalar, ScalarPerMeter YScalar) GetNumPixelsInUnitSquare(Position3D point, bool usePerspective)
    {
        // The query point goes to the CAD side via the reciprocal scale, and the returned density
        // comes back via the scale, the opposite direction.
        return _giViewport.GetNumPixelsInUnitSquare(point.ToCadPoint(_reverseScale), usePerspective).ToPixelDensity(_scale);
    }

    public bool TryGetViewportDcCorners(out Position2D lowerLeft, out Position2D upperRight)
    {
        _giViewport.GetViewportDcCorners(out var lowerLeftCadPoint, out var upperRightCadPoint);
        // If either corner is not a valid measure, both outputs are set to Position2D.Zero and
        // false is returned, so callers must check the result before using them.
        if (!lowerLeftCadPoint.IsValidMeasure() || !upperRightCadPoint.IsValidMeasure())
        {
            lowerLeft = Position2D.Zero;
            upperRight = Position2D.Zero;
            return false;
        }
        lowerLeft = lowerLeftCadPoint.ToPosition(_reverseScale);
        upperRight = upperRightCadPoint.ToPosition(_reverseScale);
        return true;
    }

    public Vector3 ViewDirection()
    {
        // A direction carries no length, so no scale is applied.
        return _giViewport.ViewDirection().ToVector3();
    }

    public Position3D GetCameraTarget()
    {
        return _giViewport.GetCameraTarget().ToPoint(_reverseScale);
    }

    public double LineTypeScaleMultiplier()
    {
        return _giViewport.LineTypeScaleMultiplier();
    }

    public double LineTypeGenerationCriteria()
    {
        return _giViewport.LineTypeGenerationCriteria();
    }
}
