// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's database reactor register.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Attaches reactors to databases. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class DatabaseReactorRegister;
}
