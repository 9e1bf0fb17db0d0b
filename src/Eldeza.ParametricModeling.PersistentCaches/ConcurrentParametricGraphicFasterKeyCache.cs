/*
 * Interns FASTER keys: each distinct graphic, by its own equality, maps to one
 * ParametricGraphicFasterKey whose size is computed once and which both persistent caches and the
 * key serializer share.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Utilities;
using NonBlocking;

namespace Eldeza.ParametricModeling.PersistentCaches;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentParametricGraphicFasterKeyCache : IConcurrentParametricGraphicFasterKeyCache
{
    private readonly ConcurrentDictionary<ParametricGraphic, ParametricGraphicFasterKey> _knownKeys = new();

    public ParametricGraphicFasterKey GetOrCreate(ParametricGraphic key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        // Nothing here removes entries, so keys accumulate for as long as the scope lives.
        return _knownKeys.GetOrAdd(key, graphic => ParametricGraphicFasterKey.Create(graphic));
    }
}
