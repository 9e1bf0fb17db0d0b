// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's custom object snap manager.
namespace Prisarix.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// Registers custom object snap modes. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class CustomOsnapManager;
}
