/*
 * Keeps one ongoing error notification per incorrect product in step with the client repository.
 * Derived classes say which products are incorrect, keyed by TKey, and how each message is worded.
 * The base rebuilds the set of shown messages in its constructor and again whenever a data cache
 * change event arrives. Each shown message is stored with the data it was built from and the
 * hideable handle the notification log returned. A lock guards that map so updates and disposal
 * never interleave, and after disposal later events change nothing.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

internal abstract class ConcurrentIncorrectProductsNotifier<TKey, TData, TCacheData> : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<TCacheData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy,
        IAnyThreadExecutorStrategy>
    where TCacheData : class
{
    private readonly IConcurrentClientRepository _clientRepository;
    /// <summary>
    /// Maps each product key to the data its message was built from and the handle that hides that
    /// message; comparing the stored data with fresh data decides whether a message must be
    /// rebuilt.
    /// </summary>
    private readonly Dictionary<TKey, (TData Data, IHideable Cookie)> _messagesCookies = new();
    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly object _syncRoot = new();
    private bool _messagesFreed;

    protected ConcurrentIncorrectProductsNotifier(IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));

        _clientRepository = clientRepository;
        _notificationLog = notificationLog;

        // This runs before the derived constructor body, so overrides called from here must not
        // read fields that the derived constructor has yet to assign.
        UpdateNotifications();
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<TCacheData>, AnyLevelDataCacheChangedEventArgs,
        ILoopPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        UpdateNotifications();

        return Task.CompletedTask;
    }

    protected abstract IReadOnlyDictionary<TKey, TData> GetIncorrectProducts(
        IConcurrentClientRepository clientRepository);

    protected virtual NotificationMessageResolveAction? CreateAction(TData incorrectProductData)
    {
        return null;
    }

    protected abstract string GetMessage(TData incorrectProductData);

    /// <summary>
    /// Decides whether a product that is still incorrect keeps its current message; the default
    /// uses Equals and throws on null data.
    /// </summary>
    protected virtual bool IsDataEqual(TData first, TData second)
    {
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));

        return first.Equals(second);
    }

    private void UpdateNotifications()
    {
        lock (_syncRoot)
        {
            // Once freed, events that still arrive must not show messages that nothing would later
            // hide.
            if (_messagesFreed)
            {
                return;
            }

            // The three passes below work against this fresh result: with shown {A:x, B:y} and
            // fresh {A:x2, C:z}, the first pass hides A because its data changed, the second hides
            // B because it is no longer incorrect, and the third shows new messages for A and C.
            IReadOnlyDictionary<TKey, TData> incorrectProducts = GetIncorrectProducts(_clientRepository);

            foreach ((TKey key, TData data) in incorrectProducts)
            {
                if (_messagesCookies.TryGetValue(key, out (TData Data, IHideable Cookie) value) &&
                    !IsDataEqual(value.Data, data))
                {
                    value.Cookie.Dispose();
                    _messagesCookies.Remove(key);
                }
            }

            foreach ((TKey key, _) in _messagesCookies
                         .Where(x => !incorrectProducts.ContainsKey(x.Key)))
            {
                _messagesCookies[key].Cookie.Dispose();
                _messagesCookies.Remove(key);
            }

            foreach ((TKey key, TData data) in incorrectProducts
                         .Where(x => !_messagesCookies.ContainsKey(x.Key)))
            {
                IHideable cookie = ShowNotification(data);
                _messagesCookies.Add(key, (data, cookie));
            }
        }
    }

    private IHideable ShowNotification(TData incorrectProductData)
    {
        var message = new OngoingNotificationMessage(GetMessage(incorrectProductData), NotificationLevel.Error,
            DateTime.Now, CreateAction(incorrectProductData));

        return _notificationLog.ShowOngoingMessage(message);
    }

    protected override void FreeManagedResources()
    {
        lock (_syncRoot)
        {
            _messagesFreed = true;

            foreach ((TData _, IHideable cookie) in _messagesCookies.Values)
            {
                cookie.Dispose();
            }

            _messagesCookies.Clear();
        }
    }
}
