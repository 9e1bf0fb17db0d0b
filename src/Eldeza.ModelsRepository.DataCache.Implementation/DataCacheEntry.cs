/*
 * Holds one cache item's current data and raises OnUpdateCallBack when that data is replaced or
 * cleared. When the data implements IDataWithInnerEntries, the entry subscribes one shared
 * delegate to each inner entry that supports notification. Replacing or clearing the data first
 * unsubscribes from the old inner entries. An inner update calls the owner's onInnerEntryChanged
 * with this entry's id and then this entry's own subscribers, so changes ripple upward through
 * nested entries. DataCacheEntryReentryGuard stops that ripple when the inner entries form a
 * cycle.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal sealed class DataCacheEntry<TEntryData> :
    IDataCacheEntryWithNotification<TEntryData> where TEntryData : class
{
    private readonly object _syncRoot = new();

    private TEntryData _data;
    private Action? _onUpdateCallBack;
    private readonly Action<InstanceId> _onInnerEntryChanged;
    /// <summary>
    /// Created once in the constructor, so the same delegate is added to and later removed from
    /// inner entries.
    /// </summary>
    private readonly Action _entryWithNotificationOnUpdateCallBack;

    internal DataCacheEntry(InstanceId cacheId, TEntryData data,
                            Action<InstanceId> onInnerEntryChanged)
    {
        Guard.ThrowIf.Argument.IsNull(onInnerEntryChanged);
        Id = cacheId;
        _data = data;
        _onInnerEntryChanged = onInnerEntryChanged;
        _entryWithNotificationOnUpdateCallBack = OnInnerEntryUpdate;
        SubscribeIfHasInnerEntries();
    }

    public InstanceId Id { get; }

    public TEntryData GetData() => _data;

    public Type DataIfaceId => typeof(TEntryData);

    /// <summary>
    /// Adding and removing handlers is serialized on _syncRoot.
    /// </summary>
    public event Action? OnUpdateCallBack
    {
        add
        {
            lock (_syncRoot)
            {
                _onUpdateCallBack += value;
            }
        }
        remove
        {
            lock (_syncRoot)
            {
                _onUpdateCallBack -= value;
            }
        }
    }

    internal void SetData(TEntryData data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        // Order matters here. The old inner entries must be unsubscribed before _data is
        // overwritten, because afterwards nothing refers to them. The new inner entries are
        // subscribed only after the swap.
        SetDataWithoutSubscribe(data);
        SubscribeIfHasInnerEntries();
    }

    /// <summary>
    /// Unsubscribes from the old inner entries and notifies subscribers, then leaves _data null.
    /// Nothing new is subscribed, because null is not IDataWithInnerEntries.
    /// </summary>
    internal void ClearData() => SetDataWithoutSubscribe(null!);

    private void SetDataWithoutSubscribe(TEntryData data)
    {
        if (_data is IDataWithInnerEntries prevData)
        {
            foreach (IDataCacheEntry<object> prevInnerEntry in
                prevData.InnerCacheEntries)
            {
                if (prevInnerEntry is IDataCacheEntryWithNotification<object>
                    entryWithNotification)
                {
                    entryWithNotification.OnUpdateCallBack -=
                        _entryWithNotificationOnUpdateCallBack;
                }
            }
        }

        _data = data;
        // Subscribers run after the swap, so GetData already returns the new value inside a
        // handler. In SetData this happens before the new inner entries are subscribed.
        _onUpdateCallBack?.Invoke();
    }

    private void SubscribeIfHasInnerEntries()
    {
        if (_data is IDataWithInnerEntries dataWithInnerEntries)
        {
            foreach (IDataCacheEntry<object> innerCacheEntry in
                dataWithInnerEntries.InnerCacheEntries)
            {
                if (innerCacheEntry is IDataCacheEntryWithNotification<object>
                    entryWithNotification)
                {
                    entryWithNotification.OnUpdateCallBack +=
                        _entryWithNotificationOnUpdateCallBack;
                }
            }
        }
    }

    private void OnInnerEntryUpdate()
    {
        // Cyclic inner-entry graphs would otherwise recurse infinitely; the reentry guard
        // suppresses a repeated update of the same entry on the current thread.
        if (!DataCacheEntryReentryGuard.TryEnter(this))
        {
            global::System.Diagnostics.Trace.WriteLine(
                $"{nameof(DataCacheEntryReentryGuard)}: cyclic cascade detected, " +
                $"repeated update of {typeof(TEntryData).Name} ({Id}) suppressed");
            return;
        }
        try
        {
            // The owner is told first, then this entry's own subscribers, which may in turn be
            // other entries propagating further up.
            _onInnerEntryChanged(Id);
            _onUpdateCallBack?.Invoke();
        }
        finally
        {
            DataCacheEntryReentryGuard.Exit(this);
        }
    }
}
