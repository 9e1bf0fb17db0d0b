/*
 * Operations on one palette set identified by PaletteSetId. Every method takes the
 * CadPaletteManager to act through instead of holding it. Palettes are created by name with an
 * IPaletteView, and are looked up, deleted or made active by PaletteId.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPlatform.Palettes
{
    public interface IPaletteSetDelegate
    {
        PaletteSetId Id { get; }

        bool IsShowed { get; }

        IPalette CreatePalette(CadPaletteManager paletteManager, string name, IPaletteView paletteView);

        IPalette GetPalette(CadPaletteManager paletteManager, PaletteId id);

        void DeletePalette(CadPaletteManager paletteManager, PaletteId paletteId);

        void Show(CadPaletteManager paletteManager);

        void BringToTop(CadPaletteManager paletteManager);

        void Hide(CadPaletteManager paletteManager);

        void Restore(CadPaletteManager paletteManager);

        void SetActivePalette(CadPaletteManager paletteManager, PaletteId paletteId);

        void RestoreAndShow(CadPaletteManager paletteManager);
    }
}
