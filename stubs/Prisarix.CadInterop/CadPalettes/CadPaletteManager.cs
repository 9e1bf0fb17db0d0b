// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's palette manager.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Creates and shows palette sets. No member of it is called on the plug-in's start path, so the stand-in holds none.
    /// </summary>
    public sealed class CadPaletteManager;
}
