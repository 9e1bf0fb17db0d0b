/*
 * Keeps one ongoing error notification for each repository object that a subclass reports as
 * incorrect. On construction and on each cache change event, UpdateNotifications asks the subclass
 * for the current incorrect objects and compares them with the notifications already shown.
 * Changed or vanished entries are hidden through their cookie, and new or changed entries are
 * shown with a fresh message. Updates and disposal share one lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

[GuardFromConcurrentDispose]
internal abstract class ConcurrentIncorrectProductsNotifier<TData, TCacheData> : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<TCacheData>, AnyLevelDataCacheChangedEventArgs,
        ILoopPublishStrategy, IAnyThreadExecutorStrategy> where TCacheData : class
{
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly object _syncRoot = new();
    private bool _messagesFreed;

    /// <summary>
    /// Stores each shown notification with the data it was built from, so a later update can tell
    /// whether the message is stale. Disposing the cookie hides the notification.
    /// </summary>
    private readonly Dictionary<RepositoryObjectId, (TData incorrectProductData, IHideable notificationCookie)>
        _messagesCookies = new();

    protected ConcurrentIncorrectProductsNotifier([DisallowNull] IConcurrentClientRepository clientRepository,
        [DisallowNull] IConcurrentNotificationLog notificationLog)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(notificationLog);

        _clientRepository = clientRepository;
        _notificationLog = notificationLog;

        // Runs the first comparison before any event arrives. It calls the abstract
        // GetIncorrectProducts before a derived constructor body has run, so overrides cannot rely
        // on fields set there.
        UpdateNotifications();
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<TCacheData>, AnyLevelDataCacheChangedEventArgs, ILoopPublishStrategy,
        IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The whole update runs synchronously on the raising thread, so the returned task is
        // already complete.
        UpdateNotifications();

        return Task.CompletedTask;
    }

    protected abstract IReadOnlyDictionary<RepositoryObjectId, TData>
        GetIncorrectProducts([DisallowNull] IConcurrentClientRepository clientRepository);

    protected abstract string GetMessage([DisallowNull] TData incorrectProductData);

    protected virtual NotificationMessageResolveAction? CreateAction(TData incorrectProductData)
    {
        return null;
    }

    protected virtual bool IsDataEqual([DisallowNull] TData first, [DisallowNull] TData second)
    {
        Guard.ThrowIf.Argument.IsNull(second);
        Guard.ThrowIf.Argument.IsNull(first);

        return first.Equals(second);
    }

    private void UpdateNotifications()
    {
        lock (_syncRoot)
        {
            if (_messagesFreed)
            {
                return;
            }

            var incorrectProducts = GetIncorrectProducts(_clientRepository);

            foreach (var (id, data) in incorrectProducts)
            {
                // An id whose data changed is hidden and dropped here so that the last loop shows
                // it again with the new message. For example, tracked {A:x, B:y} and current
                // {A:x2, C:z} hide A and B, then show A and C.
                if (!_messagesCookies.TryGetValue(id, out var existing) || IsDataEqual(existing.incorrectProductData, data)) continue;

                existing.notificationCookie.Dispose();

                _ = _messagesCookies.Remove(id);
            }

            var dataToRemove = _messagesCookies.Where(x => !incorrectProducts.ContainsKey(x.Key));
            foreach (var (objectId, _) in dataToRemove)
            {
                _messagesCookies[objectId].notificationCookie.Dispose();

                _ = _messagesCookies.Remove(objectId);
            }

            // Anything not tracked by now gets a notification: new ids and the changed ids dropped
            // above.
            var newDataToRegistered = incorrectProducts.Where(x => !_messagesCookies.ContainsKey(x.Key));
            foreach (var (objectId, incorrectProductData) in newDataToRegistered)
            {
                var notificationCookie = ShowNotification(incorrectProductData);

                _messagesCookies.Add(objectId, (incorrectProductData, notificationCookie));
            }
        }
    }

    private IHideable ShowNotification(TData incorrectProductData)
    {
        var message = new OngoingNotificationMessage(GetMessage(incorrectProductData), NotificationLevel.Error,
            DateTime.Now, CreateAction(incorrectProductData), null);

        IHideable cookie = _notificationLog.ShowOngoingMessage(message);

        return cookie;
    }

    protected override void FreeManagedResources()
    {
        lock (_syncRoot)
        {
            // Setting the flag under the same lock as the updates lets a running update finish
            // first. Later events then return early, so no notification appears after the cookies
            // are hidden.
            _messagesFreed = true;

            foreach (var (_, notificationCookie) in _messagesCookies.Values)
            {
                notificationCookie.Dispose();
            }

            _messagesCookies.Clear();
        }
    }
}
