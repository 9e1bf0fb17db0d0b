/*
 * Project-scoped cache of per-view cycle records, built on ConcurrentDataCache with the event
 * publisher passed to its base. Its explicit IConcurrentCacheAccess method first calls
 * EnsureCacheEntryCreated for the id. It then returns what the base class's GetOrAddDataCacheEntry
 * gives for that id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewClipReferenceCyclicDependenciesDataCache :
    ConcurrentDataCache<IViewClipReferenceCyclicDependenciesData>,
    IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData>
{
    public ConcurrentViewClipReferenceCyclicDependenciesDataCache(
        IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>
        IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData>.
        GetOrAddDataCacheEntry(InstanceId id)
    {
        EnsureCacheEntryCreated(id);
        return GetOrAddDataCacheEntry(id);
    }
}
