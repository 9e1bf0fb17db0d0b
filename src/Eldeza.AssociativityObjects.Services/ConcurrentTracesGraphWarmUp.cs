/*
 * Builds traces graphs ahead of use, so that a later move or query finds them ready. It reacts to
 * selection changes and to top-level data cache changes, and both subscriptions use the
 * pause-based publication strategy and the any-thread executor named in its interfaces. Each
 * handler first collects the model ids of views that currently hold a selection, and does nothing
 * when there are none. It then calls EnsureBuilt on the graphs of matching products. Only cache
 * entries that already exist are touched. Both handlers finish synchronously and return a
 * completed task.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Prisarix.Common.Guard;

namespace Eldeza.AssociativityObjects.Services;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTracesGraphWarmUp :
    IConcurrentEventSubscriber<
        object,
        SelectionSetChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<
        IDataCacheEntry<TracesGraph>,
        TopLevelDataCacheChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy,
        IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentSelectionSetMap _selectionSetMap;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentDataCacheWithCreation<TracesGraph> _tracesGraphDataCache;

    public ConcurrentTracesGraphWarmUp(IConcurrentSelectionSetMap selectionSetMap, IConcurrentClientRepository clientRepository, IConcurrentDataCacheWithCreation<TracesGraph> tracesGraphDataCache)
    {
        ThrowIf.Argument.IsNull(selectionSetMap);
        ThrowIf.Argument.IsNull(clientRepository);
        ThrowIf.Argument.IsNull(tracesGraphDataCache);

        _selectionSetMap = selectionSetMap;
        _clientRepository = clientRepository;
        _tracesGraphDataCache = tracesGraphDataCache;
    }

    /// <summary>
    /// Every product of the repository is checked against the selected models. The event pack
    /// itself is not read.
    /// </summary>
    public Task OnRaise(EventPack<SelectionSetChangedEventArgs> pack)
    {
        var modelIds = GetModelIdsOfViewsWithSelection();
        if (modelIds.Count == 0)
        {
            return Task.CompletedTask;
        }

        foreach (var product in _clientRepository.GetProductsData().Products)
        {
            if (!modelIds.Contains(product.Id.DataObjectId.ModelId))
            {
                continue;
            }

            EnsureGraphBuilt(product.Id);
        }

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack);

        var modelIds = GetModelIdsOfViewsWithSelection();
        if (modelIds.Count == 0)
        {
            return Task.CompletedTask;
        }

        // A pack can carry several messages for the same instance, so Distinct makes each graph be
        // built at most once per pack.
        foreach (var instanceId in pack.Select(message => message.EventArgs.InstanceId).Distinct())
        {
            if (!modelIds.Contains(instanceId.DataObjectId.ModelId))
            {
                continue;
            }

            EnsureGraphBuilt(instanceId);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// A HashSet keeps the per-product membership test cheap. Several views of the same model add
    /// only one id.
    /// </summary>
    private HashSet<ModelId> GetModelIdsOfViewsWithSelection()
    {
        return _selectionSetMap
               .GetViewsWithSelection()
               .Select(viewId => viewId.DataObjectId.ModelId)
               .ToHashSet();
    }

    /// <summary>
    /// GetCacheEntryOrNull does not create entries, so a product whose graph was never requested is
    /// skipped. An entry whose data is null is skipped as well.
    /// </summary>
    private void EnsureGraphBuilt(InstanceId productId)
    {
        _tracesGraphDataCache.GetCacheEntryOrNull(productId)?.GetData()?.EnsureBuilt();
    }
}
