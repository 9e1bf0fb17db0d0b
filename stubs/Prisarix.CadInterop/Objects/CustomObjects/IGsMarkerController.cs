// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what an entity sets its selection markers through.
namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Takes the selection markers an entity draws.
    /// </summary>
    public interface IGsMarkerController;
}
