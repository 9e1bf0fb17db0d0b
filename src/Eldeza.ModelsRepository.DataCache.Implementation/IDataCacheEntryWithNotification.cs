/*
 * Adds an argument-less OnUpdateCallBack event to a covariant cache entry.
 */
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal interface IDataCacheEntryWithNotification<out TEntryData>
        : IDataCacheEntry<TEntryData>
        where TEntryData: class
    {
        event Action OnUpdateCallBack;
    }
}
