/*
 * Maps part ids to parametric graphics in memory and serves meshes for a part by forwarding to the
 * persistent mesh store under that graphic. A part must be registered before its meshes can be
 * read or written, and the id map itself is not persisted. Parts registered with equal graphics
 * share one mesh entry.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Utilities;
using NonBlocking;

namespace Eldeza.ParametricModeling.PersistentCaches;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentParametricMeshCache
    : IConcurrentParametricMeshCache
      , IConcurrentParametricMeshesProvider
      , IConcurrentParametricGraphicRegistry
{
    private readonly IConcurrentParametricGraphicMeshPersistentCache _persistentCache;
    private readonly ConcurrentDictionary<Guid, ParametricGraphic> _graphicByPartId = new();

    public ConcurrentParametricMeshCache(IConcurrentParametricGraphicMeshPersistentCache persistentCache)
    {
        Guard.ThrowIf.Argument.IsNull(persistentCache);

        _persistentCache = persistentCache;
    }

    public void RegisterParametricGraphicById(Guid partId, ParametricGraphic graphic)
    {
        Guard.ThrowIf.Argument.IsNull(graphic);

        // Re-registering an id replaces its graphic. Later calls use the new graphic, and the old
        // graphic's meshes stay in the store.
        _graphicByPartId[partId] = graphic;
    }

    public bool TryGetMeshes(Guid partId, [MaybeNullWhen(false)] out ParametricGraphicMeshes meshes)
    {
        if (!_graphicByPartId.TryGetValue(partId, out var graphic))
        {
            meshes = null;
            return false;
        }

        return _persistentCache.TryGetMeshes(graphic, out meshes);
    }

    public void SetMeshes(Guid partId, ParametricGraphicMeshes meshes)
    {
        Guard.ThrowIf.Argument.IsNull(meshes);

        if (!_graphicByPartId.TryGetValue(partId, out var graphic))
        {
            // Meshes for an unregistered part are dropped without error.
            return;
        }

        _persistentCache.SetMeshes(graphic, meshes);
    }
}
