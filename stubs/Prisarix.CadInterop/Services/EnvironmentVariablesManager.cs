// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's system variables.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Reads and writes host system variables. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class EnvironmentVariablesManager;
}
