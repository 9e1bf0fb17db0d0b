/*
 * Try-style helpers over a concurrent data cache. An entry lookup turns the cache's null result
 * into a boolean. A data lookup chains that entry lookup with the entry's own data read. A
 * containment test builds on the data lookup.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public static class ConcurrentDataCacheExtensions
    {
        public static bool TryGetCacheEntry<TData>(
           this IConcurrentDataCache<TData> dataCache,
           InstanceId instanceId,
           [MaybeNullWhen(false)]out IDataCacheEntry<TData> dataCacheEntry)
               where TData : class
        {
            Guard.ThrowIf.Argument.IsNull(dataCache);
            dataCacheEntry = dataCache.GetCacheEntryOrNull(instanceId);
            // The cache signals a missing entry with null, so null maps to false.
            return dataCacheEntry != null;
        }

        public static bool TryGetCachedData<TData>(this IConcurrentDataCache<TData> dataCache, InstanceId instanceId, [MaybeNullWhen(false)] out TData data)
           where TData : class
        {
            Guard.ThrowIf.Argument.IsNull(dataCache);

            // An entry that exists but holds no data counts as a miss, the same as no entry at
            // all.
            if (TryGetCacheEntry(dataCache, instanceId, out IDataCacheEntry<TData> entry)
                && entry.TryGetData(out data))
            {
                return true;
            }

            data = default;
            return false;
        }

        public static bool ContainsCachedData<TData>(this IConcurrentDataCache<TData> dataCache, InstanceId instanceId)
            where TData : class
        {
            Guard.ThrowIf.Argument.IsNull(dataCache);
            // True only when an entry exists and its data is non-null, so an entry that is present
            // but empty reports false.
            return dataCache.TryGetCachedData(instanceId, out _);
        }
    }
}
