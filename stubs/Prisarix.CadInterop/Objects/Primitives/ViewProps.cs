// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the properties of a drawing view as the host reports them.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A view's properties: its id, its world-to-eye transform, its device corners and the pixels of a unit square,
    /// in drawing units.
    /// </summary>
    public readonly record struct ViewProps(nuint ViewPortId, CadMatrix3D WorldToEye, CadPoint2D VpLowerLeft, CadPoint2D VpUpperRight,
        CadPoint2D PixelInUnitSquare);
}
