/*
 * Holds the fixed set of palette set descriptors given at construction, deduplicated into an
 * immutable hash set; the cached factory uses it to reject descriptors it was not given.
 */
using System.Collections.Immutable;
using Eldeza.CadPlatform.Palettes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.CadPalettes.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPaletteSetDescriptorStorage : IConcurrentPaletteSetDescriptorStorage
{
    private readonly ImmutableHashSet<IConcurrentPaletteSetDescriptor> _descriptors;

    public ConcurrentPaletteSetDescriptorStorage(
        IReadOnlyList<IConcurrentPaletteSetDescriptor> descriptors)
    {
        ThrowIf.Argument.IsNull(descriptors);
        // Duplicates in the list collapse by the descriptors' own equality.
        _descriptors = descriptors.ToImmutableHashSet();
    }

    public ICollection<IConcurrentPaletteSetDescriptor> GetDescriptors()
        => _descriptors;
}
