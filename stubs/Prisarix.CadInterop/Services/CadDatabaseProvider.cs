// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that hands out databases.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Hands out the databases of open documents. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class CadDatabaseProvider;
}
