/*
 * Read-only description of a palette set: a name, PaletteSetParameters and a Guid persistent id.
 */
using System;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Palettes
{
    [PublicAPI]
    public interface IConcurrentPaletteSetDescriptor
    {
        string Name { get; }

        PaletteSetParameters Parameters { get; }

        Guid PersistentId { get; }
    }
}
