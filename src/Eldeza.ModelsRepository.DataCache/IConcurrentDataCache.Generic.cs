using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <typeparam name="TData">
/// The data entry type, which is the same as the data type identifier.
/// </typeparam>
public interface IConcurrentDataCache<out TData> : IConcurrentDataCacheBase
    where TData : class
{
    /// <summary>
    /// Obtains the cache entry with the specified instance identifier but will not create an entry if none was found.
    /// </summary>
    /// <returns>The cache entry with the specified instance identifier.</returns>
    IDataCacheEntry<TData>? GetCacheEntryOrNull(InstanceId instanceId);
}
