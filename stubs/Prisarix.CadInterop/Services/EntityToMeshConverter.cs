// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that turns entities into meshes.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Turns entities into meshes. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class EntityToMeshConverter;
}
