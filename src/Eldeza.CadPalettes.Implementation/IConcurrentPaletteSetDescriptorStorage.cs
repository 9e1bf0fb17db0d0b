using Eldeza.CadPlatform.Palettes;

namespace Eldeza.CadPalettes.Implementation;

internal interface IConcurrentPaletteSetDescriptorStorage
{
    /// <summary>
    /// Every registered palette set descriptor, each once.
    /// </summary>
    ICollection<IConcurrentPaletteSetDescriptor> GetDescriptors();
}
