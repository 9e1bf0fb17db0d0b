// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a plane in drawing coordinates.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A plane given by a point on it and its normal.
    /// </summary>
    public readonly record struct CadPlane(CadPoint3D Origin, CadVector3D Normal);
}
