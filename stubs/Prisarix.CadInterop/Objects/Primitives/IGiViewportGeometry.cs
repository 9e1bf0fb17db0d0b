// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the geometry of one viewport's draw.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The drawing surface of a viewport draw.
    /// </summary>
    public interface IGiViewportGeometry : IGiGeometry;
}
