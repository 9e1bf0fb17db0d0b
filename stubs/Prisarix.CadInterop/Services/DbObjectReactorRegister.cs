// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's object reactor register.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Attaches reactors to database objects. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class DbObjectReactorRegister;
}
