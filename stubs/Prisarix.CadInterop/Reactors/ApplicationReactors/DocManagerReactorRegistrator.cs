// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's document manager reactor registrator.
namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    /// <summary>
    /// Attaches document manager reactors. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class DocManagerReactorRegistrator;
}
