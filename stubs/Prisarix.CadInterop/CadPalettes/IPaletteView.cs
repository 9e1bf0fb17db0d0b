// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the content placed in a palette.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// What a palette shows: a window handle the host docks into the palette.
    /// </summary>
    public interface IPaletteView
    {
        System.IntPtr Handle { get; }
    }
}
