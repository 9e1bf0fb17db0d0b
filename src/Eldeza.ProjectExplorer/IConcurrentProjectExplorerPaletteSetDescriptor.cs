using Eldeza.CadPlatform.Palettes;

namespace Eldeza.ProjectExplorer;

/// <summary>
/// The palette set that holds the project explorer's palette.
/// </summary>
public interface IConcurrentProjectExplorerPaletteSetDescriptor : IConcurrentPaletteSetDescriptor;
