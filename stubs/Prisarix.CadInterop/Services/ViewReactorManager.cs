// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's view reactor manager.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Attaches reactors to views. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class ViewReactorManager;
}
