using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// Adds creation to the read-only typed cache; a created entry starts without data until filled.
/// </summary>
public interface IConcurrentDataCacheWithCreation<out TData> : IConcurrentDataCache<TData>
    where TData : class
{
    /// <summary>
    /// Obtains the cache entry with the specified instance identifier or creates a new one for the instance. In the
    /// latter case, the owner entry has no data, yet.
    /// </summary>
    /// <returns>The cache entry with the specified instance identifier.</returns>
    IDataCacheEntry<TData> GetOrAddDataCacheEntry(InstanceId instanceId);
}
