/*
 * A palette exposes only its PaletteId.
 */
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPlatform.Palettes
{
    public interface IPalette
    {
        PaletteId PaletteId { get; }
    }
}
