// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's custom object snap activator.
namespace Prisarix.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// Turns custom object snap modes on and off. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class CustomOsnapActivator;
}
