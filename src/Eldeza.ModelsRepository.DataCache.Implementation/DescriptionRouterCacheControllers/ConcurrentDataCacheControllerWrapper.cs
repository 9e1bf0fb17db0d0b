/*
 * Connects a concurrent cache controller to a repository description router so that cache contents
 * follow the router's data. The constructor hooks the data cache's entry-request event and hands
 * the wrapper to each cache-created listener. Subscribe asks the subclass for a typed router
 * wrapper. It then pushes data built by the controller for ids the cache already holds, and clears
 * that data when an id stops matching. Subclasses supply the conversion between their typed id and
 * the untyped InstanceId key.
 */
using System.Linq;
using Eldeza.DataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers
{
    internal abstract partial class
        ConcurrentDataCacheControllerWrapper<TRouterData, TCacheData, TId> : IConcurrentRepositoryDescriptionRouterSubscriber,
            IConcurrentCacheAccess<TCacheData>
        where TCacheData : class
    {
        private readonly IConcurrentCacheController
            <TRouterData, TCacheData> _cacheController;

        private readonly IConcurrentDataCacheInternal<TCacheData> _dataCache;

        protected abstract InstanceId GetInstanceId(TId id);
        protected abstract TId GetTypedId(InstanceId id);

        private protected abstract
            IDescriptionRouterWrapper<TRouterData, TId> ConfigureRouterWrapper(
                IRepositoryDescriptionRouterWithNoneData router);

        protected ConcurrentDataCacheControllerWrapper(
            IConcurrentCacheController<TRouterData, TCacheData> cacheController,
            IConcurrentDataCacheInternal<TCacheData> dataCache,
            IReadOnlyList<IConcurrentDependentCacheCreatedListener<TCacheData>> cacheCreatedListeners)
        {
            Guard.ThrowIf.Argument.IsNull(cacheController, nameof(cacheController));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
            Guard.ThrowIf.Argument.IsNull(cacheCreatedListeners, nameof(cacheCreatedListeners));

            _cacheController = cacheController;
            _dataCache = dataCache;
            
            // Hooked in the constructor, so entry requests reach this wrapper from the moment it
            // exists, before any router subscription.
            _dataCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
            // A controller that reads its own cache, and any other that reads this one, gets it here, once the cache exists.
            foreach (var listener in cacheCreatedListeners) listener.OnCacheCreated(this);
        }

        /// <summary>
        /// Read from the wrapped controller on each access rather than stored here.
        /// </summary>
        public SubscriberPriority Priority => _cacheController.Priority;

        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));
           
            // The same notifier instance is passed on every Subscribe call, so all router
            // subscriptions of this wrapper report affected ids into one DescriptionNotifier.
            var affectedIds = _notifier;

            // The filter admits an id only when the data cache already holds an entry for its
            // InstanceId, so ids without an entry get no data pushed by this subscription.
            var applying =
                ConfigureRouterWrapper(router)
                    .Where(id => _dataCache.ContainsDataEntry(GetInstanceId(id)), affectedIds);

            // For each admitted id, the controller builds new cache data from the router data, and
            // PushData stores it under the untyped key.
            applying
                .Do((id, data) => _dataCache.PushData(GetInstanceId(id), _cacheController.CreateData(data)));

            // When an id stops satisfying the filter, its cached data is cleared, keeping the
            // cache in step with the router.
            applying.OnDataStopSatisfying(id => _dataCache.ClearData(GetInstanceId(id)));
            

        }

        /// <summary>
        /// A field initializer runs before any constructor body, so the notifier already exists by
        /// the time Subscribe can be called.
        /// </summary>
        private readonly DescriptionNotifier<TId> _notifier = new DescriptionNotifier<TId>();
    }
}
