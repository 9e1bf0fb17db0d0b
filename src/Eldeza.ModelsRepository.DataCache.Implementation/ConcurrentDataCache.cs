/*
 * Stores one cache entry per instance id in a concurrent container and announces changes through
 * the event publisher. The write methods PushData, UpdateData, ClearData and
 * EnsureCacheEntryCreated publish a top-level change event for the entry's id only when the
 * container reports a change, and most of them also notify the optional diagnostics listener.
 * Entries report inner changes through a shared callback that publishes an any-level event. Reads
 * never publish, although GetOrAddDataCacheEntry asks DataCacheEntryRequested subscribers to
 * create a missing entry.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  internal class ConcurrentDataCache<TData> : 
    IConcurrentDataCacheInternal<TData>, IConcurrentDataCacheWithCreation<TData>
    where TData : class
  {
    private readonly IConcurrentEventPublisher _eventPublisher;

    private readonly ConcurrentObjectDataCacheContainer<TData> _dataContainer;
    /// <summary>
    /// Built once in the constructor and handed to the container whenever an entry is created, so
    /// every entry reports its inner changes as an AnyLevelDataCacheChangedEventArgs for its own
    /// id.
    /// </summary>
    private readonly Action<InstanceId> _onInnerEntryChanged;

    public ConcurrentDataCache(IConcurrentEventPublisher eventPublisher)
    {
      Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

      // IsDataSame is passed in as the container's comparison, which lets derived caches decide
      // when new data counts as unchanged.
      _dataContainer = new ConcurrentObjectDataCacheContainer<TData>(IsDataSame);
      _eventPublisher = eventPublisher;
      _onInnerEntryChanged = id =>
      {
        _eventPublisher.Publish(typeof(IDataCacheEntry<TData>),
          new AnyLevelDataCacheChangedEventArgs(id));
      };
    }

    /// <summary>
    /// Returns null for an unknown id; unlike GetOrAddDataCacheEntry, it never raises
    /// DataCacheEntryRequested.
    /// </summary>
    public IDataCacheEntry<TData>? GetCacheEntryOrNull(InstanceId instanceId) =>
      _dataContainer.TryGetData(instanceId);

    public Type DataId => typeof(TData);

    public void UpdateData(IDataCacheEntry<TData> entry, TData dataCache)
    {
      Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
      Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

      if (_dataContainer.UpdateData(entry, dataCache))
      {
        Diagnostics.DataCacheDiagnostics.WriteListener?.OnDataChanged(typeof(TData), entry);
        _eventPublisher.Publish(typeof(IDataCacheEntry<TData>), new TopLevelDataCacheChangedEventArgs(entry.Id));
      }
    }

    public void EnsureCacheEntryCreated(InstanceId id)
    {
      if (_dataContainer.CreateIfNotExists(id, _onInnerEntryChanged))
      {
        _eventPublisher.Publish(typeof(IDataCacheEntry<TData>), new TopLevelDataCacheChangedEventArgs(id));
      }
    }

    public IDataCacheEntry<TData> PushData(InstanceId id, TData dataCache)
    {
      Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));

      // The entry is read back after the push because the push result only tells whether anything
      // changed; a NothingChanged push returns the entry without diagnostics or an event.
      var result = _dataContainer.PushData(id, dataCache, _onInnerEntryChanged);

      var dataCacheEntry = _dataContainer.TryGetData(id);
      Guard.ThrowIf.Variable.IsNull(dataCacheEntry, nameof(dataCacheEntry));
      if(result == PushResult.NothingChanged)
      {
        return dataCacheEntry;
      }

      Diagnostics.DataCacheDiagnostics.WriteListener?.OnDataChanged(typeof(TData), dataCacheEntry);
      _eventPublisher.Publish(typeof(IDataCacheEntry<TData>), new TopLevelDataCacheChangedEventArgs(id));

      return dataCacheEntry;
    }

    public void ClearData(IDataCacheEntry<TData> entry)
    {
      Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

      if(_dataContainer.ClearData(entry))
      {
        Diagnostics.DataCacheDiagnostics.WriteListener?.OnDataChanged(typeof(TData), entry);
        _eventPublisher.Publish(typeof(IDataCacheEntry<TData>), new TopLevelDataCacheChangedEventArgs(entry.Id));
      }
    }

    /// <summary>
    /// An unknown id is ignored rather than reported.
    /// </summary>
    public void ClearData(InstanceId id)
    {
      IDataCacheEntry<TData>? entry = _dataContainer.TryGetData(id);
      if(entry != null)
      {
        ClearData(entry);
      }
    }

    public IDataCacheEntry<TData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
      IDataCacheEntry<TData>? entry = _dataContainer.TryGetData(instanceId);
      if (entry != null)
      {
        return entry;
      }

      // With no subscriber attached, the second lookup below finds nothing and the method throws.
      OnDataCacheEntryRequested(instanceId);

      entry = _dataContainer.TryGetData(instanceId);
      //DataCacheEntryRequested должна добавить ячейку, если не произошло - ошибка доступа
      if (entry == null)
      {
        throw new ArgumentException($"Cannot be created data cache entry for {instanceId}");
      }

      return entry;
    }

    public bool ContainsDataEntry(InstanceId instanceId) =>
      _dataContainer.TryGetData(instanceId) != null;

    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId) =>
      GetCacheEntryOrNull(instanceId);

    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<TData>> action, TCallContext callContext)
    {
      Guard.ThrowIf.Argument.IsNull(action, nameof(action));
      _dataContainer.ForeachDataBasedOn(instanceId, action, callContext);
    }

    /// <summary>
    /// The base treats no two values as the same, so the container is never told that a new value
    /// matches the old one unless a subclass overrides this.
    /// </summary>
    protected virtual bool IsDataSame(TData oldData, TData newData)
    {
      return false;
    }

    public event InitializeDataCacheEventHandler? DataCacheEntryRequested;

    private void OnDataCacheEntryRequested(InstanceId id)
    {
      DataCacheEntryRequested?.Invoke(new InitializeDataCacheEventArgs(id));
    }

  }
}
