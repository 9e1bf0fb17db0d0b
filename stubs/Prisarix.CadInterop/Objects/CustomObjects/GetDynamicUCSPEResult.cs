// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what an entity gives the host's dynamic UCS.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// The planes an entity offers the dynamic UCS, with the outline it draws and the object's size.
    /// </summary>
    public readonly record struct GetDynamicUCSPEResult(
        CadPlane[] Planes,
        CadPoint3D[] Vertices,
        int[] Indices,
        double DistanceToEdge,
        double ObjectWidth,
        double ObjectHeight);
}
