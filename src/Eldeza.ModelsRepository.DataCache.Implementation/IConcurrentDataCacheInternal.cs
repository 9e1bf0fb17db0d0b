/*
 * Extends the concurrent data cache with operations keyed by InstanceId: creating entries,
 * pushing, updating and clearing data, an entry-requested event, and visiting entries based on an
 * instance.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal interface IConcurrentDataCacheInternal<TData>
        : IConcurrentDataCacheWithCreation<TData>, IConcurrentSimpleDataCache
        where TData : class
    {
        void EnsureCacheEntryCreated(InstanceId id);
        IDataCacheEntry<TData> PushData(InstanceId id, TData dataCache);
        void UpdateData(IDataCacheEntry<TData> entry, TData dataCache);
        void ClearData(IDataCacheEntry<TData> entry);
        void ClearData(InstanceId id);
        event InitializeDataCacheEventHandler DataCacheEntryRequested;
        /// <summary>
        /// The call context is handed to the handler, so callers can pass state without capturing
        /// it in a closure.
        /// </summary>
        void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<TData>> handler, TCallContext callContext);
    }

    public delegate void InitializeDataCacheEventHandler(InitializeDataCacheEventArgs eventArgs);
}
