/*
 * Feeds predefined family facades from description routers into a set of facade caches, one cache
 * per facade type. The constructor indexes the caches by DataId and hooks each cache's
 * entry-requested event so that it creates the entry and then raises the shared notifier for that
 * id. Subscribe wraps the routers the facade controller configures and keeps only ids that some
 * cache holds an entry for. Arriving facades go to the caches that both hold the id and match the
 * facade's type, and every cache holding the id is cleared when the id stops satisfying.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyCacheControllerWrapper : IConcurrentRepositoryDescriptionRouterSubscriber, IConcurrentFamilyCacheAccessComposition
{
    /// <summary>
    /// Keyed by each cache's DataId (its facade type); two caches with the same DataId make the
    /// dictionary build fail in the constructor.
    /// </summary>
    private readonly ConstantDictionary<Type, IConcurrentFamilyFacadeCacheInternal> _dataCaches;
    private readonly IConcurrentPredefinedFamilyFacadeCacheController _facadeCacheController;
    /// <summary>
    /// Raised by the entry-requested handlers and passed to the routers' Where call in Subscribe,
    /// which ties newly created cache entries to the router filter.
    /// </summary>
    private readonly DescriptionNotifier<FamilyId> _notifier = new();

    public ConcurrentPredefinedFamilyCacheControllerWrapper(
        IConcurrentPredefinedFamilyFacadeCacheController facadeCacheController,
        IReadOnlyCollection<IConcurrentFamilyFacadeCacheInternal> dataCaches)
    {
        Guard.ThrowIf.Argument.IsNull(facadeCacheController);
        Guard.ThrowIf.Argument.IsNull(dataCaches);
        _facadeCacheController = facadeCacheController;
        // Keying by DataId makes a lookup by facade type in GetOrAddDataCacheEntry reach exactly
        // one cache.
        _dataCaches = dataCaches.ToConstantDictionary(cache => cache.DataId);
        // Each handler captures its own cache, so a request on one cache creates and signals only
        // that cache's entry.
        foreach (var (_, cache) in _dataCaches)
            cache.RegisterDataCacheEntryRequested(args =>
            {
                var id = new FamilyId(args.Id);
                // The entry is created before the notifier fires, so the ContainsDataEntry check
                // in the Subscribe filter already holds for this id when the notification goes
                // out.
                cache.EnsureCacheEntryCreated(id);
                _notifier.OnPredicateChanged(id);
            });
    }

    /// <summary>
    /// Forwards the facade controller's priority unchanged.
    /// </summary>
    public SubscriberPriority Priority => _facadeCacheController.Priority;

    /// <summary>
    /// The cache of the facade type gives the entry; the lookup throws for a type no facade cache holds.
    /// </summary>
    public IDataCacheEntry<IPredefinedFamilyFacade> GetOrAddDataCacheEntry(Type familyType, FamilyId familyId)
    {
        Guard.ThrowIf.Argument.IsNull(familyType);
        return _dataCaches[familyType].GetOrAddDataCacheEntry(familyId);
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        // An id passes only while at least one cache holds an entry for it; with an empty cache
        // collection, no id passes.
        var routerWrapper = ConfigureRouterWrapper(router).Where(id => _dataCaches.Values.Any(dataCache => dataCache.ContainsDataEntry(id.AsUntyped())), _notifier);
        // The facade goes to each cache that holds an entry for the id and whose facade type it is.
        routerWrapper.Do((id, facade) => PickCaches(id, dataCache => dataCache.DataId.IsInstanceOfType(facade)).ForEach(dataCache => dataCache.PushData(id, facade)));
        // Clearing ignores facade type: every cache with an entry for the id drops its data.
        routerWrapper.OnDataStopSatisfying(id => PickCaches(id, _ => true).ForEach(dataCache => dataCache.ClearData(id)));
    }

    /// <summary>
    /// Gathers the caches that hold an entry for the id and also pass the predicate. Materialising
    /// them as a list gives List.ForEach a fixed set to run over.
    /// </summary>
    private List<IConcurrentFamilyFacadeCacheInternal> PickCaches(FamilyId id, Func<IConcurrentFamilyFacadeCacheInternal, bool> predicate)
    {
        return _dataCaches.Values.Where(dataCache => dataCache.ContainsDataEntry(id.AsUntyped()) && predicate(dataCache)).ToList();
    }

    /// <summary>
    /// Combines the routers the facade controller configures on the given router into one wrapper,
    /// so Where, Do and OnDataStopSatisfying reach all of them.
    /// </summary>
    private IDescriptionRouterWrapper<IPredefinedFamilyFacade, FamilyId> ConfigureRouterWrapper(IRepositoryDescriptionRouterWithNoneData router)
    {
        return new FamilyDescriptionRouterWrapper<IPredefinedFamilyFacade>(_facadeCacheController.ConfigureRouters(router));
    }
}
