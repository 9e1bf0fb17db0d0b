/*
 * Turns the project's cached construction mappings into ongoing notifications, at most one per
 * product per pass, keyed by product and problem kind. As in the binding notifier, the full set is
 * rebuilt under _syncRoot in the constructor and on every cache-change event, passed to
 * _notifications.Update, and hidden on disposal. The problem a product gets depends on its count
 * of root constructions. Several roots is an error with no fix. No roots but with instance
 * mappings needs a root added. Otherwise, any instances that need remapping are reported.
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
sealed class ConcurrentConstructionMappingProblemsNotifier : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<ProjectConstructionMappingsData>, AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentDataCache<ProjectConstructionMappingsData> _projectMappingsCache;
    private readonly IConcurrentServerRepository _serverRepository;
    private readonly object _syncRoot = new();
    /// <summary>
    /// Keyed by product and problem kind together, so a product whose problem changes kind yields a
    /// different key.
    /// </summary>
    private readonly OngoingNotificationsByKey<ProblemKey> _notifications;

    public ConcurrentConstructionMappingProblemsNotifier(IConcurrentDataCache<ProjectConstructionMappingsData> projectMappingsCache,
        IConcurrentServerRepository serverRepository, IConcurrentNotificationLog notificationLog, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(projectMappingsCache, nameof(projectMappingsCache));
        Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        _projectMappingsCache = projectMappingsCache;
        _serverRepository = serverRepository;
        _notifications = new OngoingNotificationsByKey<ProblemKey>(notificationLog, eventPublisher);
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

    private Dictionary<ProblemKey, OngoingNotificationContent> CollectProblems()
    {
        var result = new Dictionary<ProblemKey, OngoingNotificationContent>();
        // With no cache entry for this repository id, the result stays empty.
        if (!_projectMappingsCache.TryGetCachedData(_serverRepository.RepositoryId, out var cachedProblems))
            return result;
        foreach (var
                 (
                          product,
                          mappingData
                 ) in cachedProblems.ProductMappings)
        {
            var productName = mappingData.Name.OrUntitled();
            // For example, a product with RootConstructionsCount 2 gets SeveralRootConstructions
            // as an error with no fix button, since its content carries no fix request.
            if (mappingData.RootConstructionsCount > 1)
            {
                var message = Resources.Strings.ComponentHasSeveralRootConstructions(productName);
                AddProblem(result, product, ConstructionMappingProblem.SeveralRootConstructions, new OngoingNotificationContent(message, NotificationLevel.Error));
            }
            else if (mappingData.RootConstructionsCount == 0)
            {
                // With zero roots and no instance mappings, nothing is reported. Only mappings
                // that exist without a tree count as a problem.
                if (mappingData.InstanceMappings.Any())
                {
                    var message = Resources.Strings.ProductWithoutConstructionTreeHasObjectsWithTree(productName);
                    var fixRequest = new ConstructionFixRequest(product, ConstructionFix.AddRootConstruction);
                    AddProblem(result, product, ConstructionMappingProblem.InProductWithoutConstructionTree,
                        new OngoingNotificationContent(message, NotificationLevel.Error, fixRequest));
                }
            }
            else
            {
                // Reached for any other count, such as exactly one root. A problem is reported
                // only if at least one instance is selected, and hasErrors raises the level from
                // Warning to Error.
                var remap = ConstructionRemapping.SelectInstancesToRemap(cachedProblems, mappingData, out var hasErrors);
                if (remap.Count > 0)
                {
                    var message = Resources.Strings.ProductHasObjectsToRemap(productName);
                    var level = hasErrors
                        ? NotificationLevel.Error
                        : NotificationLevel.Warning;
                    var fixRequest = new ConstructionFixRequest(product, ConstructionFix.RemapInstances);
                    AddProblem(result, product, ConstructionMappingProblem.InstancesToRemap, new OngoingNotificationContent(message, level, fixRequest));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key. The if/else chain above adds at most one key per
    /// product.
    /// </summary>
    private static void AddProblem(Dictionary<ProblemKey, OngoingNotificationContent> problems,
        ProductId product, ConstructionMappingProblem problem, OngoingNotificationContent content) =>
        problems.Add(new ProblemKey(product, problem), content);

    /// <summary>
    /// Record-struct value equality makes two keys equal exactly when both product and problem
    /// match.
    /// </summary>
    private readonly record struct ProblemKey(ProductId Product, ConstructionMappingProblem Problem);
}
