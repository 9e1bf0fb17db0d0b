/*
 * Turns property-change events on predefined families, product instances and product views into
 * grip-group cache refreshes. Each batch of changes is reduced to the set of affected family ids
 * and republished as an invalidation event, with this class as the publisher type. This class also
 * subscribes to that event; for each invalidation batch it merges the ids and hands them to the
 * controller's SynchronizeDataCache.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider.Events;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Grips;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGripGroupDataCacheUpdater
    : IConcurrentEventSubscriber<IPredefinedFamily, InstancePropertyChangedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IProductInstance, InstancePropertyChangedEventArgs,
            IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs,
            IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<ConcurrentGripGroupDataCacheUpdater, InvalidateDataCacheEventArgs,
            ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentOldGripGroupDataCacheController _gripGroupDataCacheController;
    private readonly IConcurrentEventPublisher _eventPublisher;
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ConcurrentGripGroupDataCacheUpdater(IConcurrentOldGripGroupDataCacheController gripGroupDataCacheController, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        _gripGroupDataCacheController = gripGroupDataCacheController;
        _eventPublisher = eventPublisher;
    }

    /// <inheritdoc/>
    public Task OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // One family id per change, with duplicates collapsed, so a family touched several times
        // in a batch is invalidated once.
        var changedFamilies = pack.Select(e => e.EventArgs.FieldId.FamilyId).ToConstantSet();
        _eventPublisher.Publish(typeof(ConcurrentGripGroupDataCacheUpdater), new InvalidateDataCacheEventArgs(changedFamilies));
        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<InvalidateDataCacheEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // Several invalidation events may arrive in one pack; their ids are merged so each family
        // is synchronized once per pack.
        var changedFamilies = pack.SelectMany(m => m.EventArgs.ChangedFamilyIds.AsEnumerable()).ToHashSet();
        _gripGroupDataCacheController.SynchronizeDataCache(changedFamilies);
        return Task.CompletedTask;
    }
}
