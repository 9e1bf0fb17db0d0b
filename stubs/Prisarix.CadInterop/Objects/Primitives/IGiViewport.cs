// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the viewport a viewport draw draws in.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The viewport's transforms and camera, in drawing units.
    /// </summary>
    public interface IGiViewport
    {
        CadMatrix3D GetModelToEyeTransform();

        CadMatrix3D GetEyeToModelTransform();

        CadMatrix3D GetWorldToEyeTransform();

        CadMatrix3D GetEyeToWorldTransform();

        CadPoint2D GetNumPixelsInUnitSquare(CadPoint3D point, bool usePerspective);

        void GetViewportDcCorners(out CadPoint2D lowerLeft, out CadPoint2D upperRight);

        CadVector3D ViewDirection();

        CadPoint3D GetCameraTarget();

        double LineTypeScaleMultiplier();

        double LineTypeGenerationCriteria();
    }
}
