using System;
using Eldeza.CadPlatform.Palettes;

namespace Eldeza.ProjectExplorer;

/// <summary>
/// The project explorer's palette set. The key and the fixed persistent id identify it across
/// sessions; changing either loses its saved state.
/// </summary>
[PaletteSetDescriptor("ELDEZA_RESTORE_PALETTE_PROJECT_EXPLORER")]
public sealed class ConcurrentProjectExplorerPaletteSetDescriptor : IConcurrentProjectExplorerPaletteSetDescriptor
{
    public string Name => Resources.Strings.ProjectExplorer;
    public Guid PersistentId { get; } = Guid.Parse("3090B37D-CA78-44AA-A696-85DF39FC3101");
    public PaletteSetParameters Parameters { get; } = new();
}
