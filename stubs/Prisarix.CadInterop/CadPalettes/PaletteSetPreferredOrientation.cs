// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the side a palette set's control bar is restored to.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// The one side the host docks a palette set's control bar to when it restores it.
    /// </summary>
    public enum PaletteSetPreferredOrientation
    {
        Left,
        Top,
        Right,
        Bottom,
    }
}
