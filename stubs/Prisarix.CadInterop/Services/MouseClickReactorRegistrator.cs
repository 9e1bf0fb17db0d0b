// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's mouse click reactor registrator.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Attaches mouse click reactors. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class MouseClickReactorRegistrator;
}
