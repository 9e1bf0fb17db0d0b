/*
 * Applies a batch of instance updates to one view in packs, and after each pack pauses for a time
 * based on how long similar items took before. Split lazily groups the incoming ids into packs
 * whose summed cost estimates stay within the pack limit. ExecuteWithTimingInMilliseconds converts
 * each pack to object ids, hands it to the entity updater and times it.
 * CalculateDelayInMilliseconds feeds the measured time back into the per-item estimates and
 * returns the pause. The estimate table and the floating default belong to the instance, so what
 * one call learns is used by the next call. A scene-updated event is published at the end of a
 * call only if at least one item was reported processed.
 */
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.LongOperationProgress;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics;
using Prisarix.StructLinq;

namespace Eldeza.CadViewEntities.SceneUpdating;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EntityQueueUpdater : IEntityQueueUpdater
{
    private readonly ViewId _viewId;
    private readonly IEntityUpdater _entityUpdater;
    private readonly ISceneGraphicsController _sceneGraphicsController;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDeferredVisibilityProgressTracker _progressTracker;
    private readonly IConcurrentProductInstanceExplorerProvider _explorerProvider;

    /// <summary>
    /// Learned cost per item in milliseconds per object. The key is the whole update request plus
    /// the current precision, so the same instance with different flags or a different precision
    /// gets its own estimate.
    /// </summary>
    private readonly Dictionary<GraphicInformation, long> _complexity = new();
    private readonly TryConvertId _idConverter;
    /// <summary>
    /// Cost assumed for items that are not yet in _complexity. After each pack it moves halfway
    /// toward that pack's measured per-object time.
    /// </summary>
    private long _floatingDefaultComplexity;
    private readonly long _packMaxComplexity;
    private readonly long _maxDelayInMilliseconds;

    public EntityQueueUpdater(
        ViewId viewId,
        EntityUpdateOptions entityUpdateOptions,
        IEntityUpdater entityUpdater,
        ISceneGraphicsController sceneGraphicsController,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDeferredVisibilityProgressTracker progressTracker,
        IConcurrentProductInstanceExplorerProvider explorerProvider)
    {
        Guard.ThrowIf.Argument.IsNull(entityUpdateOptions);
        Guard.ThrowIf.Argument.IsNull(sceneGraphicsController);
        Guard.ThrowIf.Argument.IsNull(entityUpdater);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(progressTracker);
        Guard.ThrowIf.Argument.IsNull(explorerProvider);

        _viewId = viewId;
        _entityUpdater = entityUpdater;
        _sceneGraphicsController = sceneGraphicsController;
        _eventPublisher = eventPublisher;
        _progressTracker = progressTracker;
        _explorerProvider = explorerProvider;
        _idConverter = entityUpdateOptions.IdConverter;
        _floatingDefaultComplexity = entityUpdateOptions.DefaultComplexity;
        _packMaxComplexity = entityUpdateOptions.MaxPackComplexity;
        _maxDelayInMilliseconds = entityUpdateOptions.MaxDelayInMilliseconds;
    }
        
    public async Task UpdateEntitiesAsync(
        IEnumerable<InstanceIdForUpdate> entities,
        int entityCount,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(entities);

        long processedCount = 0;
        Action<InstanceId> itemCallback;
        using IProgressTrackingSession session = _progressTracker.BeginIfHeavy(entityCount);
        try
        {
            // The entity updater calls this once per item. The count is incremented atomically,
            // and the loop below stops once the count reaches entityCount.
            itemCallback = instanceId =>
            {
                Interlocked.Increment(ref processedCount);
                session.OnItemProcessed(TryResolveProductName(instanceId));
            };
            // Split yields one list that it reuses, and clears it only when the next pack is
            // requested. Each pack must therefore be fully used before the loop moves on.
            foreach (IReadOnlyList<GraphicInformation> pack in Split(entities, cancellationToken))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // This happens for empty input, because Split always yields its final list, even
                // when it holds nothing.
                if (pack.IsEmpty())
                {
                    continue;
                }

                long elapsedMilliseconds = ExecuteWithTimingInMilliseconds(pack.ToReadOnly(), cancellationToken, itemCallback);
                // Breaking here skips the pause after the last pack, and also once every expected
                // item has been reported.
                if (cancellationToken.IsCancellationRequested || Volatile.Read(ref processedCount) >= entityCount)
                {
                    break;
                }

                long delay = CalculateDelayInMilliseconds(elapsedMilliseconds, pack.ToReadOnly());
                // The pause is not cut short by the token. A cancellation that arrives during the
                // pause is picked up by the check at the start of the next iteration.
                await Task.Delay(TimeSpan.FromMilliseconds(delay), CancellationToken.None).ConfigureAwait(false);
            }
        }
        finally
        {
            // Runs on cancellation and on exceptions too, so the view is notified whenever any
            // progress was reported.
            if (Volatile.Read(ref processedCount) > 0)
            {
                _eventPublisher.Publish(typeof(object), new SourceSceneUpdatedEventArgs(_viewId));
            }
        }
    }

    private IEnumerable<IReadOnlyList<GraphicInformation>> Split(IEnumerable<InstanceIdForUpdate> ids, CancellationToken cancellationToken)
    {
        long complexitySum = 0;
        var collected = new List<GraphicInformation>();
        foreach (InstanceIdForUpdate id in ids)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                yield break;
            }

            GraphicInformation graphic = ToGraphicInformation(id);

            long complexity = _complexity.GetValueOrDefault(graphic, _floatingDefaultComplexity);
            // A pack closes before the item that would push its sum past the limit. Example: with
            // a limit of 500 and estimates of 200, 200 and 200, the packs are [200, 200] and
            // [200]. An item estimated at 800 still gets a pack of its own, because a pack only
            // closes when it already holds at least one item.
            if (complexitySum + complexity > _packMaxComplexity && collected.Any())
            {
                yield return collected;
                collected.Clear();
                complexitySum = 0;
            }

            complexitySum += complexity;
            collected.Add(graphic);
        }

        yield return collected;
    }
        
    private GraphicInformation ToGraphicInformation(InstanceIdForUpdate id)
    {
        // The current precision becomes part of the cost key.
        IConcurrentObjectGraphicStateController stateController = _sceneGraphicsController.ProvideObjectGraphicStateController(id.InstanceId);
        // There is no need to check if any operation is in progress. Data update should be stopped while the application is saving. 
        // In time of loading, data updates should not arrive at all
        var precision = stateController.GetPrecision();
        var result = new GraphicInformation(id, precision);
        return result;
    }
        
    private long CalculateDelayInMilliseconds(long elapsedMilliseconds, ReadOnlyList<GraphicInformation> pack)
    {
        // pack.Count is never zero here, because empty packs are skipped. Example: 4 items taking
        // 120 ms give 30 per object. The default of 5 becomes (5+30)/2 = 17 by integer division.
        // An item last estimated at 10 becomes 20, and a new item becomes 30. If all four items
        // are new, the sum is 120, so the pause is 120 ms, capped at the maximum delay. A pack
        // whose ids all failed conversion reports 0 ms, which halves its estimates.
        long perObjectComplexity = Math.Min(elapsedMilliseconds / pack.Count, _packMaxComplexity);
        _floatingDefaultComplexity = (_floatingDefaultComplexity + perObjectComplexity) / 2;
        long packComplexity = 0;
        foreach (GraphicInformation key in pack)
        {
            long newComplexity;
            if (_complexity.TryGetValue(key, out long value))
            {
                newComplexity = (value + perObjectComplexity) / 2;
            }
            else
            {
                newComplexity = perObjectComplexity;
            }

            _complexity[key] = newComplexity;
            packComplexity += newComplexity;
        }

        return Math.Min(packComplexity, _maxDelayInMilliseconds);
    }

    private ConstantList<ObjectIdForUpdate> ToObjectIds(ReadOnlyList<GraphicInformation> pack)
    {
        var result = ConstantList.CreateBuilder<ObjectIdForUpdate>(pack.Count);
        foreach (GraphicInformation graphic in pack)
        {
            // Items the converter cannot map are left out of the update, but they still count in
            // pack.Count when the per-object time is computed.
            if (!_idConverter(graphic.IdForUpdate.InstanceId, out ObjectId id))
            {
                continue;
            }

            result.Add(new ObjectIdForUpdate(id, graphic.IdForUpdate.DataUpdated));
        }

        return result.MoveToConstant();
    }

    private long ExecuteWithTimingInMilliseconds(ReadOnlyList<GraphicInformation> pack, CancellationToken cancellationToken, Action<InstanceId> onItemProcessed)
    {
        var stopwatch = Stopwatch.StartNew();
        ConstantList<ObjectIdForUpdate> nextUpdate = ToObjectIds(pack);
        // Nothing is sent to the updater, and the pack is reported as taking 0 ms.
        if (nextUpdate.IsEmpty)
        {
            return 0;
        }

        // Cancellation is checked at the moment the updater asks for data, so a cancellation
        // before that point yields an empty update.
        Func<ConstantList<ObjectIdForUpdate>> dataGetter = () => cancellationToken.IsCancellationRequested ? ConstantList<ObjectIdForUpdate>.Empty : nextUpdate;
        // Controllers are resolved in advance, and only for items flagged for a detail-level
        // update. When no item is flagged, applyLD does nothing.
        ConstantList<IConcurrentObjectGraphicStateController> graphicStateControllers = pack
            .Where(graphic => graphic.IdForUpdate.ShouldUpdateDetailLevel)
            .Select(graphic => _sceneGraphicsController.ProvideObjectGraphicStateController(graphic.IdForUpdate.InstanceId))
            .ToConstantList();

        Action applyLD = !graphicStateControllers.IsEmpty
            ? () =>
            {
                foreach (IConcurrentObjectGraphicStateController graphicState in graphicStateControllers)
                {
                    graphicState.UpdateDetailLevel();
                }
            }
            : () => { };
        _entityUpdater.ExecuteViewUpdate(
            dataGetter,
            applyLD,
            cancellationToken,
            onItemProcessed);

        stopwatch.Stop();
        return stopwatch.ElapsedMilliseconds;
    }

    /// <summary>
    /// Looks up the product name shown in progress reporting. Returns null for an empty id, or when
    /// the instance has no product fragment.
    /// </summary>
    private string? TryResolveProductName(InstanceId id)
    {
        if (id.IsEmpty())
        {
            return null;
        }

        IProductInstanceExplorer explorer = _explorerProvider.ForInstance(new ProductInstanceId(id));
        if (!explorer.TryGetFragment(out IProductOfProductInstance? productOfInstance))
        {
            return null;
        }

        return productOfInstance.ProductData.GetProductName();
    }

    /// <summary>
    /// Record-struct value equality lets this serve as the _complexity key, comparing the id, both
    /// flags and the precision.
    /// </summary>
    private readonly record struct GraphicInformation(InstanceIdForUpdate IdForUpdate, PrecisionRange PrecisionRange);
}
