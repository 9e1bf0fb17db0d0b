using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPlatform.Palettes
{
    /// <summary>
    /// Caches the delegates it creates for each palette set descriptor.
    /// </summary>
    public interface IPaletteSetDelegateCachedFactory
    {
        /// <summary> Фабричный метод для кеширования делегатов к палитрам CAD </summary>
        IPaletteSetDelegate Provide(CadPaletteManager paletteManager, IConcurrentPaletteSetDescriptor paletteSetDescriptor);
    }
}
