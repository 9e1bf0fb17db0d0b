// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's flatten service.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Flattens entities onto a plane. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class McFlattenService;
}
