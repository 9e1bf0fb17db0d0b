/*
 * Raises one error notification, with a rebind fix attached, for each product whose construction
 * objects are bound outside the tree. The full set is rebuilt from the project's binding cache
 * when the object is created and again on every cache-change event. Each rebuild is handed whole
 * to _notifications.Update, so a product missing from the list is simply absent from the next
 * update. Disposal calls HideAll.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.Constructions.ClientLogic;

[InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
sealed class ConcurrentConstructionBindingProblemsNotifier : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>, AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentDataCache<ProjectConstructionBindingsOutsideTreeData> _projectBindingsCache;
    private readonly IConcurrentServerRepository _serverRepository;
    /// <summary>
    /// Serialises all use of _notifications. An update from a change event, the constructor's first
    /// update and disposal's HideAll never run at the same time.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly OngoingNotificationsByKey<ProductId> _notifications;

    public ConcurrentConstructionBindingProblemsNotifier(IConcurrentDataCache<ProjectConstructionBindingsOutsideTreeData> projectBindingsCache,
        IConcurrentServerRepository serverRepository, IConcurrentNotificationLog notificationLog, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(projectBindingsCache, nameof(projectBindingsCache));
        Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        _projectBindingsCache = projectBindingsCache;
        _serverRepository = serverRepository;
        // This must be assigned before the UpdateNotifications call below, which uses it. That
        // first call shows problems already in the cache before any change event arrives.
        _notifications = new OngoingNotificationsByKey<ProductId>(notificationLog, eventPublisher);
        UpdateNotifications();
    }

    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        UpdateNotifications();
        return Task.CompletedTask;
    }

    protected override void FreeManagedResources()
    {
        lock (_syncRoot)
            _notifications.HideAll();
    }

    private void UpdateNotifications()
    {
        lock (_syncRoot)
        {
            var problems = CollectProblems();
            _notifications.Update(problems);
        }
    }

    /// <summary>
    /// Returns an empty dictionary when the cache holds no entry for this repository id, so Update
    /// then receives no problems. Dictionary.Add throws if the same product appears twice in
    /// ProductsWithBindingsOutsideTree.
    /// </summary>
    private Dictionary<ProductId, OngoingNotificationContent> CollectProblems()
    {
        var result = new Dictionary<ProductId, OngoingNotificationContent>();
        if (!_projectBindingsCache.TryGetCachedData(_serverRepository.RepositoryId, out var cachedProblems))
            return result;
        foreach (var mappingData in cachedProblems.ProductsWithBindingsOutsideTree)
        {
            var product = mappingData.Product;
            var message = Resources.Strings.ProductHasObjectsBoundOutsideTree(mappingData.Name.OrUntitled());
            var fixRequest = new ConstructionFixRequest(product, ConstructionFix.RebindObjects);
            var notificationData = new OngoingNotificationContent(message, NotificationLevel.Error, fixRequest);
            result.Add(product, notificationData);
        }

        return result;
    }
}
