// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a listener the host tells about a palette's changes.
namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Told by the host whenever the palette it was added to changes size.
    /// </summary>
    public interface ICadPaletteReactor
    {
        void OnSizeChanged(CadPaletteDimensions dimensions);
    }
}
