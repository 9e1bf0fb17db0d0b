// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a coordinate-system matrix.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A transformation given as the origin and the three axes of a coordinate system.
    /// </summary>
    public readonly record struct CadMatrix3D(CadPoint3D Origin, CadVector3D XAxis, CadVector3D YAxis, CadVector3D ZAxis);
}
