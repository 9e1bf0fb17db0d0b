/*
 * Looks up an untyped cache entry by instance identifier; may return null.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentDataCache : IConcurrentDataCacheBase
{
    IDataCacheEntry? GetCacheEntryOrNull(InstanceId instanceId);
}
