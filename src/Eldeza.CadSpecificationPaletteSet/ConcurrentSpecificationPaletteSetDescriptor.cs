/*
 * Describes the specification palette set: a display name taken from localized resources, a fixed
 * persistent GUID and default parameters, with a string key carried by the attribute.
 */
using Eldeza.CadPlatform.Palettes;
using System;

namespace Eldeza.CadSpecificationPaletteSet;

[PaletteSetDescriptor("ELDEZA_RESTORE_PALETTE_SPECIFICATION")]
public sealed class ConcurrentSpecificationPaletteSetDescriptor : IConcurrentSpecificationPaletteSetDescriptor
{
    public string Name => Resources.Strings.Specification;
    /// <summary>
    /// The id is parsed from a constant, so every instance reports the same GUID.
    /// </summary>
    public Guid PersistentId { get; } = Guid.Parse("7923DC1B-CA66-4A1E-BE39-9B396DFB74B1");
    public PaletteSetParameters Parameters { get; } = new();
}
