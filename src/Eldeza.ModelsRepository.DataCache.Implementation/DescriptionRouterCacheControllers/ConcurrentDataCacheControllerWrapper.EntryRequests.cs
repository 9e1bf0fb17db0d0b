using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers
{
    /// <summary>
    /// The entry-request side of the wrapper: a requested entry is created empty and its id is
    /// reported to the routers, whose filter now lets it through, so routing fills the entry.
    /// </summary>
    internal abstract partial class ConcurrentDataCacheControllerWrapper<TRouterData, TCacheData, TId>
    {
        public IDataCacheEntry<TCacheData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            return _dataCache.GetOrAddDataCacheEntry(instanceId);
        }

        private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

            _dataCache.EnsureCacheEntryCreated(eventArgs.Id);
            _notifier.OnPredicateChanged(GetTypedId(eventArgs.Id));
        }
    }
}
