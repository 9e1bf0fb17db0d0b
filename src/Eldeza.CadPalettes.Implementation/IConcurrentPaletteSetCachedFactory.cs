/*
 * Declares how a PaletteSetInternal is obtained from a palette manager and a descriptor.
 */
using Eldeza.CadPlatform.Palettes;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;
internal interface IConcurrentPaletteSetCachedFactory
{
    PaletteSetInternal Provide(CadPaletteManager paletteManager, IConcurrentPaletteSetDescriptor paletteSetDescriptor);
}
