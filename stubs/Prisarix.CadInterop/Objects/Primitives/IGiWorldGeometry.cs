// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the geometry of a world (viewport-independent) draw.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The drawing surface of a world draw.
    /// </summary>
    public interface IGiWorldGeometry : IGiGeometry;
}
