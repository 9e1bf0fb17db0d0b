/*
 * Keeps at most one ongoing error notification that lists each deprecated product still having
 * top-level instances, and lets the user open a modal window to deal with them. The constructor
 * and every cache-change event both call UpdateNotifications. Under one lock, that method reads
 * the deprecated product ids, rebuilds the message only when the cached data differs from what was
 * last shown, and replaces the old notification. The data last shown and the handle of its
 * notification are kept together in _messageCookie. The Fix action reads that field under the same
 * lock to build the window's view model.
 */
using System.Text;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProjectErrorsNotification.UI.Resources;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Scaffolding;
using static Eldeza.ModelsRepository.DataCache.ConcurrentDataCacheExtensions;

namespace Eldeza.ProjectErrorsNotification.UI;

/// <summary>
/// The attribute ties one instance to each lifetime scope matching IProjectLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDeprecatedInstancesNotifier : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<DeprecatedProductData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentClientRepository _clientRepository;

    private readonly IConcurrentDataCache<DeprecatedProductData> _deprecatedProductDataCache;

    private readonly IConcurrentNotificationLog _notificationLog;
    
    private readonly IFactory<DeprecatedInstancesViewModelParameters, string, IDeprecatedInstancesViewModel> _viewModelFactory;
    
    private readonly ILifetime _lifetime;

    private readonly IModalWindowService _modalWindowService;

    /// <summary>
    /// Serialises UpdateNotifications, which the any-thread executor strategy may call from any
    /// thread, with the Fix action, since both read and replace _messageCookie.
    /// </summary>
    private readonly object _syncRoot = new object();

    /// <summary>
    /// Item1 holds the per-product data behind the message currently shown and is compared against
    /// fresh cache data to decide whether to repost. Item2 is that notification's handle. The field
    /// is null when no notification is shown.
    /// </summary>
    private ValueTuple<ConstantDictionary<ProductId, ProductMessageData>, IHideable>? _messageCookie;

    public ConcurrentDeprecatedInstancesNotifier(
        IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog,
        IFactory<DeprecatedInstancesViewModelParameters, string, IDeprecatedInstancesViewModel> viewModelFactory,
        ILifetime lifetime,
        IModalWindowService modalWindowService,
        IConcurrentDataCache<DeprecatedProductData> deprecatedProductDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(deprecatedProductDataCache);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(notificationLog);
        _clientRepository = clientRepository;
        _notificationLog = notificationLog;
        _viewModelFactory = viewModelFactory;
        _lifetime = lifetime;
        _modalWindowService = modalWindowService;
        _deprecatedProductDataCache = deprecatedProductDataCache;

        // Runs once so data already in the cache produces a notification before any change event
        // arrives.
        UpdateNotifications();
    }

    /// <summary>
    /// The pack contents are ignored: any top-level cache change triggers a full recomputation,
    /// which finishes before the returned completed task.
    /// </summary>
    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        UpdateNotifications();
        return Task.CompletedTask;
    }

    private void UpdateNotifications()
    {
        lock (_syncRoot)
        {
            DeprecatedProductsData deprecatedProductsData = _clientRepository.GetDeprecatedProductsData();
            // With no deprecated ids left, any current notification is removed.
            if (deprecatedProductsData.DeprecatedProductIds.IsEmpty)
            {
                RemoveMessageCookie();
                return;
            }

            // An existing notification built from the same products, names and instance sets is
            // kept as is, so identical data is not reposted.
            if (_messageCookie is not null
                && !IsOldDataOutdated(_messageCookie.Value.Item1, deprecatedProductsData.DeprecatedProductIds))
            {
                return;
            }

            (string message, ConstantDictionary<ProductId, ProductMessageData> productMessagesData) =
                CreateNewProductMessagesData(deprecatedProductsData);

            // The message is empty when every deprecated id is either absent from the cache or has
            // no top instances.
            if (message.Length == 0)
            {
                RemoveMessageCookie();
                return;
            }

            // The old notification goes before the new one is shown, so at most one exists at a
            // time.
            RemoveMessageCookie();
            string allMessages = message;
            IHideable notifier = ShowNotification(Strings.RemovedComponentInstancesDetected(allMessages), Strings.RemovedInstances(allMessages));
            _messageCookie = new ValueTuple<ConstantDictionary<ProductId, ProductMessageData>, IHideable>
                (productMessagesData, notifier);
        }
    }

    private void RemoveMessageCookie()
    {
        // Disposes the current handle, then clears the field so later updates see nothing as
        // shown.
        _messageCookie?.Item2.Dispose();
        _messageCookie = null;
    }

    private ValueTuple<string, ConstantDictionary<ProductId, ProductMessageData>> CreateNewProductMessagesData(
        DeprecatedProductsData deprecatedProductsData)
    {
        // The id count is only an upper bound on capacity, because ids can be skipped below.
        var builder = ConstantDictionary.CreateBuilder<ProductId, ProductMessageData>
            (deprecatedProductsData.DeprecatedProductIds.Count);
        var stringBuilder = new StringBuilder();
        
        foreach (ProductId productId in deprecatedProductsData.DeprecatedProductIds)
        {
            // Products not yet in the cache are left out of both the message and the dictionary.
            // IsOldDataOutdated applies the same two filters so the two stay comparable.
            if (!_deprecatedProductDataCache.TryGetCachedData(productId.AsUntyped(), out DeprecatedProductData data))
            {
                continue;
            }
            if (data.TopInstancesOfProduct.Count == 0)
            {
                continue;
            }
            var productName = data.Name;
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(", ");
            }
            // Example: product A with 3 instances followed by B with 1 gives "\"A\" - 3 " plus
            // Strings.Psc_, then ", ", then "\"B\" - 1 " plus Strings.Psc_.
            stringBuilder.Append($"\"{productName}\" - {data.TopInstancesOfProduct.Count} {Strings.Psc_}");
            builder.Add(productId, new ProductMessageData(productName, data.TopInstancesOfProduct));
        }
        
        return (stringBuilder.ToString(), builder.MoveToConstant());
    }
    
    private bool IsOldDataOutdated(
        ConstantDictionary<ProductId, ProductMessageData> oldData,
        ConstantList<ProductId> currentDeprecatedProducts)
    {
        // Counts current products that match oldData exactly, so that products which have since
        // dropped out can be detected at the end.
        var equalCount = 0;
        foreach (ProductId productId in currentDeprecatedProducts)
        {
            if (!_deprecatedProductDataCache.TryGetCachedData(productId.AsUntyped(), out DeprecatedProductData deprecatedProductData))
            {
                continue;
            }
            if (deprecatedProductData.TopInstancesOfProduct.Count == 0)
            {
                continue;
            }
            // Returns early when a product is new, has a different instance set or was renamed.
            if (!oldData.TryGetValue(productId, out ProductMessageData oldProductData)
                || !deprecatedProductData.TopInstancesOfProduct.SetEquals(oldProductData.TopInstancesOfProduct.AsEnumerable())
                || !deprecatedProductData.Name.Equals(oldProductData.Name, StringComparison.Ordinal))
            {
                return true;
            }

            equalCount++;
        }
        // Example: oldData holds A and B, but only A still qualifies and matches; equalCount is 1,
        // not 2, so the data is outdated.
        return oldData.Count != equalCount;
    }

    private IHideable ShowNotification(string message, string resolveWindowMessage)
    {
        // An error-level ongoing message whose Fix action opens the deprecated instances window.
        var notification = new OngoingNotificationMessage(
            message,
            NotificationLevel.Error,
            DateTime.Now,
            new NotificationMessageResolveAction(() =>
            {
                lock (_syncRoot)
                {
                    // The cookie may have been cleared between showing the notification and the
                    // user clicking Fix.
                    if (_messageCookie is null)
                    {
                        return;
                    }

                    // Flattens the instances of all listed products into one list for the view
                    // model.
                    ConstantList<ProductInstanceId>.Builder deprecatedInstances =
                        ConstantList.CreateBuilder<ProductInstanceId>(0);
                    foreach ((ProductId _, ProductMessageData productMessageData) in _messageCookie.Value.Item1)
                    {
                        deprecatedInstances.AddRange(productMessageData.TopInstancesOfProduct.AsReadOnly());
                    }
                    
                    using INestedLifetime lifetime = _lifetime.CreateLifetime();
                    // The view model is created inside a nested lifetime that ends with this
                    // block, after the dialog call returns.
                    IDeprecatedInstancesViewModel viewModel = _viewModelFactory.Create(
                        lifetime,
                        new DeprecatedInstancesViewModelParameters(deprecatedInstances.MoveToConstant(),
                            _messageCookie.Value.Item1.Keys.ToConstantList()),
                        resolveWindowMessage);

                    var deprecatedInstanceControl = new DeprecatedInstanceWindow(viewModel);
                    _modalWindowService.ShowDialogOnOwner(deprecatedInstanceControl);
                }
            }, Strings.Fix, Images.Fix));
        // The returned handle is what UpdateNotifications stores as Item2 of the cookie.
        return _notificationLog.ShowOngoingMessage(notification);
    }

    protected override void FreeManagedResources()
    {
        // Disposes the handle of the notification currently shown, if any, when this object is
        // freed.
        _messageCookie?.Item2.Dispose();
    }

    /// <summary>
    /// A snapshot of a product's name and its set of top instances, compared ordinally and set-wise
    /// in IsOldDataOutdated.
    /// </summary>
    private readonly record struct ProductMessageData(string Name, ConstantSet<ProductInstanceId> TopInstancesOfProduct);
}
