/*
 * Identifies a palette by the id that the CAD palette manager assigned; it carries no other state.
 */
using Eldeza.CadPlatform.Palettes;
using Guard;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class Palette : IPalette
{
    internal Palette(PaletteId paletteId)
    {
        ThrowIf.Argument.IsNull(paletteId);
        PaletteId = paletteId;
    }

    public PaletteId PaletteId { get; }
}
