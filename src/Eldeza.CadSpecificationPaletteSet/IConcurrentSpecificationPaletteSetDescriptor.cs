using Eldeza.CadPlatform.Palettes;

namespace Eldeza.CadSpecificationPaletteSet;

/// <summary>
/// The palette set that holds the specification and table view palettes.
/// </summary>
public interface IConcurrentSpecificationPaletteSetDescriptor : IConcurrentPaletteSetDescriptor;
