/*
 * Combines several simple concurrent caches into one read-only view over a common data type TData.
 * The constructor keeps only the given caches whose data type can be assigned to TData. Every
 * lookup then walks that list in its original order, so the first cache holding an id wins.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  internal abstract class ConcurrentCompositeDataCache<TData>
    : IConcurrentDataCache<TData>, IConcurrentDataCache
    where TData : class
  {
    private readonly IReadOnlyList<IConcurrentDataCache> _dataCaches;

    protected ConcurrentCompositeDataCache(
      IReadOnlyList<IConcurrentSimpleDataCache> dataCaches)
    {
      Guard.ThrowIf.Argument.IsNull(dataCaches, nameof(dataCaches));

      // Example: with TData as a base interface, a cache whose DataId is a derived interface is
      // kept, while a cache for an unrelated type is dropped.
      List<IConcurrentSimpleDataCache> simpleCaches = dataCaches
        .Where(dataCache => typeof(TData).IsAssignableFrom(dataCache.DataId))
        .ToList();

      _dataCaches = simpleCaches;
    }

    public Type DataId => typeof(TData);

    public bool ContainsDataEntry(InstanceId instanceId)
    {
      for (int i = 0; i < _dataCaches.Count; i++)
      {
        if (_dataCaches[i].ContainsDataEntry(instanceId))
        {
          return true;
        }
      }

      return false;
    }

    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
      for (int i = 0; i < _dataCaches.Count; i++)
      {
        IDataCacheEntry? cacheEntry = _dataCaches[i].GetCacheEntryOrNull(instanceId);
        if (cacheEntry != null)
        {
          return cacheEntry;
        }
      }

      return null;
    }

    IDataCacheEntry<TData>? IConcurrentDataCache<TData>.GetCacheEntryOrNull(InstanceId instanceId)
    {
      // Reuses the untyped search and then narrows its result, so null means no kept cache has the
      // id, and an entry not typed for TData makes the guard below throw.
      IDataCacheEntry? entry = ((IConcurrentDataCache)this).GetCacheEntryOrNull(instanceId);
      if (entry is null)
      {
        return null;
      }

      var targetEntry = entry as IDataCacheEntry<TData>;
      Guard.ThrowIf.Variable.IsNull(targetEntry, nameof(targetEntry));

      return entry as IDataCacheEntry<TData>;
    }
  }
}
