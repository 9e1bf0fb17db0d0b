/*
 * Explicitly implements the internal interface's DataCacheEntryRequested by passing add and remove
 * on to the class's own DataCacheEntryRequested event.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    sealed partial class ConcurrentSpecificationContentDataCache: IConcurrentDataCacheInternal<SpecificationContent>
    {
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<SpecificationContent>.DataCacheEntryRequested
        {
            add => DataCacheEntryRequested += value;
            remove => DataCacheEntryRequested -= value;
        }
    }
}
