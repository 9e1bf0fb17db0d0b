/*
 * Base for notifiers that show one ongoing warning per ventilation error and keep those warnings
 * in step with cached data. A dictionary maps each error id, supplied by the subclass, to the last
 * data shown for it and the handle that hides its message. Project-level changes trigger a full
 * reconcile that hides messages for vanished ids and shows messages for new ones. Product-level
 * changes only refresh messages whose id is already shown but whose data differs. Subclasses
 * supply where product entries come from and how bad items are extracted, identified and worded;
 * both event handlers work under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Eldeza.Ventilation.Notification;

public abstract class ConcurrentVentilationErrorsNotifier<TData, TProductData, TId>
    : BaseDisposable,
        IConcurrentEventSubscriber<IDataCacheEntry<TProductData>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    where TProductData : class
{
    private readonly object _syncRoot = new();

    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly IConcurrentDataCache<TProductData> _productDataCache;
    private readonly IConcurrentClientRepository _clientRepository;

    protected ConcurrentVentilationErrorsNotifier(
        IConcurrentNotificationLog notificationLog,
        IConcurrentDataCache<TProductData> productDataCache,
        IConcurrentClientRepository clientRepository)
    {
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
        ThrowIf.Argument.IsNull(productDataCache, nameof(productDataCache));

        _notificationLog = notificationLog;
        _productDataCache = productDataCache;
        _clientRepository = clientRepository;

        UpdateNotifications();
    }

    /// <summary>
    /// Each value keeps the data that was last shown, so a later update can tell by Equals whether
    /// the message text needs replacing.
    /// </summary>
    private readonly Dictionary<TId, (TData, IHideable)> _messagesCookies = new();

    Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        lock (_syncRoot)
        {
            UpdateNotifications();
        }

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<TProductData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        lock (_syncRoot)
        {
            // The instance ids in the pack are collected into a set, so each product is examined
            // once per pack even if it changed several times.
            foreach (var instanceId in pack.Select(x => x.EventArgs.InstanceId).ToHashSet())
            {
                if (_productDataCache.TryGetCacheEntry(instanceId, out var productCacheEntry) &&
                    productCacheEntry.TryGetData(out var productData))
                {
                    foreach (var badData in GetBadDatas(productData))
                    {
                        var id = GetId(badData);
                        // Only ids that already have a message are refreshed here. An id appearing
                        // for the first time is shown only by the next full reconcile, and an id
                        // that disappears from the product is not hidden here. For example, a
                        // shown error whose status changes gets its old message hidden and a new
                        // one with the new status shown.
                        if (_messagesCookies.TryGetValue(id, out var messageCookie) && !messageCookie.Item1.Equals(badData))
                        {
                            messageCookie.Item2.Dispose();
                            var hideable = ShowNotification(badData);
                            _messagesCookies[id] = (badData, hideable);
                        }
                    }
                }
            }
        }

        return Task.CompletedTask;
    }

    private void UpdateNotifications()
    {
        var productDatas = GetProductDatas(_clientRepository);

        // Keyed by id, so if several bad items share an id, the last one enumerated is the one
        // kept and shown.
        var badData = new Dictionary<TId, TData>();

        foreach (var productCacheEntry in productDatas)
        {
            if (productCacheEntry.TryGetData(out var productData))
            {
                var badRoots = GetBadDatas(productData);

                foreach (var badRoot in badRoots)
                {
                    badData[GetId(badRoot)] = badRoot;
                }
            }
        }

        foreach (var (id, (_, hideable)) in _messagesCookies.Where(x => !badData.ContainsKey(x.Key)))
        {
            hideable.Dispose();
            _messagesCookies.Remove(id);
        }

        // Ids already shown are left as they are here even if their data changed; replacing
        // changed text is left to the product-level handler.
        foreach (var (id, data) in badData.Where(x => !_messagesCookies.ContainsKey(x.Key)))
        {
            var hideable = ShowNotification(data);
            _messagesCookies.Add(id, (data, hideable));
        }
    }

    protected abstract ConstantList<TData> GetBadDatas(TProductData productData);
    protected abstract TId GetId(TData data);
    protected abstract string GetMessage(TData data);

    private IHideable ShowNotification(TData badData)
    {
        var notification =
            new OngoingNotificationMessage(GetMessage(badData), NotificationLevel.Warning, DateTime.Now);

        return _notificationLog.ShowOngoingMessage(notification);
    }

    protected override void FreeManagedResources()
    {
        foreach (var (_, hideable) in _messagesCookies.Values)
        {
            hideable.Dispose();
        }

        _messagesCookies.Clear();
    }

    protected abstract
        ReadOnlyList<IDataCacheEntry<TProductData>> GetProductDatas(IConcurrentClientRepository clientRepository);
}
