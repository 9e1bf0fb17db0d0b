// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host service that switches the current document.
namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Switches which document is current. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class CurrentDocumentSwitcher;
}
