// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that opens database objects.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Opens database objects for reading or writing. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class OpenCadObjectService;
}
