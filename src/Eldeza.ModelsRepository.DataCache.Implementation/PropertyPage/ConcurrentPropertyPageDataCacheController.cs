/*
 * Keeps one merged-objects properties controller per description consumer and turns model change
 * events into invalidations on all of them. Selection events create, reuse or dispose each
 * consumer's controller. Property, property-description, family-description and family-composition
 * events reduce their batch to a set of ids and pass that set to every live controller. Handlers
 * take one lock around the controller dictionary, as the subscriptions run on any thread. Disposal
 * disposes and drops the remaining controllers.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

/// <summary>
/// Every subscription is batched by a publication timer, so each handler gets an EventPack that may
/// hold several messages.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPropertyPageDataCacheController :
    BaseDisposable,
    IConcurrentEventSubscriber<
        IFamily,
        InstancePropertyChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<
        IProductInstance,
        InstancePropertyChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<
        IProductView,
        InstancePropertyChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<
        object,
        SelectedObjectsChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<
        IRepositoryPropertyDescription,
        PropertyChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<
        ICustomFamilyDescription,
        ReferenceCollectionFieldItemChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentPropertyPageDataCacheController
{
    private readonly IConcurrentMergedObjectsPropertiesControllerFactory _mergedObjectsPropertiesControllerFactory;
    /// <summary>
    /// Taken by every handler before reading or changing _mergedObjectsPropertiesControllers.
    /// </summary>
    private readonly object _syncRoot = new();

    /// <summary>
    /// Holds a controller for a consumer only while the last selection seen for that consumer is
    /// non-empty.
    /// </summary>
    private readonly Dictionary<InstanceId, IConcurrentMergedObjectsPropertiesController>
        _mergedObjectsPropertiesControllers = new();

    public ConcurrentPropertyPageDataCacheController(
        IConcurrentMergedObjectsPropertiesControllerFactory mergedObjectsPropertiesControllerFactory)
    {
        Guard.ThrowIf.Argument.IsNull(mergedObjectsPropertiesControllerFactory);

        _mergedObjectsPropertiesControllerFactory = mergedObjectsPropertiesControllerFactory;
    }

    public Task OnRaise(EventPack<SelectedObjectsChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        lock (_syncRoot)
        {
            // Only each consumer's last selection in the pack counts. For example, a pack where
            // consumer A selects {x} and then nothing maps A to the empty set, so A's controller
            // is removed.
            var selectedObjectByConsumer = new Dictionary<InstanceId, IReadOnlySet<SelectionSetTuple>>();

            foreach (var eventMessage in pack)
            {
                selectedObjectByConsumer[eventMessage.EventArgs.DescriptionConsumerId] =
                    eventMessage.EventArgs.SelectionSetTuples;
            }

            foreach (var (consumerId, selectedObjects) in selectedObjectByConsumer)
            {
                if (selectedObjects.Count == 0)
                {
                    // Disposes the controller once it is removed; a consumer without a controller
                    // is skipped.
                    if (_mergedObjectsPropertiesControllers.Remove(consumerId, out var controller))
                    {
                        controller.Dispose();
                    }
                }
                else
                {
                    // Reuses the consumer's controller or creates one through the factory, then
                    // passes the new selection to it.
                    _mergedObjectsPropertiesControllers
                        .GetOrAdd(
                            consumerId,
                            () => _mergedObjectsPropertiesControllerFactory.Create(consumerId))
                        .SetObjectsToCalculate(selectedObjects);
                }
            }
        }

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // Field ids of the changed values, deduplicated across the pack and gathered outside the
        // lock, since only the pack is read here.
        var instanceIds = pack
            .Select(p => p.EventArgs.FieldId)
            .ToHashSet();

        lock (_syncRoot)
        {
            foreach (var mergedObjectsPropertiesController in _mergedObjectsPropertiesControllers.Values)
            {
                mergedObjectsPropertiesController.InvalidatePropertyValues(instanceIds);
            }
        }

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // Family descriptions are invalidated per model: each changed reference is reduced to the
        // model id of the object it points to.
        var modelIds = pack
            .Select(p => p.EventArgs.ReferencedObjectId.DataObjectId.ModelId)
            .ToHashSet();

        lock (_syncRoot)
        {
            foreach (var mergedObjectsPropertiesController in _mergedObjectsPropertiesControllers.Values)
            {
                mergedObjectsPropertiesController.InvalidateFamilyDescriptions(modelIds);
            }
        }

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<PropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // Same per-model invalidation, here for changed property descriptions.
        var modelIds = pack
            .Select(p => p.EventArgs.Id.DataObjectId.ModelId)
            .ToHashSet();

        lock (_syncRoot)
        {
            foreach (var mergedObjectsPropertiesController in _mergedObjectsPropertiesControllers.Values)
            {
                mergedObjectsPropertiesController.InvalidateFamilyDescriptions(modelIds);
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Reached through the event router subscription rather than a subscriber interface; the target
    /// object ids of the added references are the ones invalidated.
    /// </summary>
    public void OnFamilyCompositionAdded(EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        var instanceIds = pack
            .Select(p => p.EventArgs.ToObjectId)
            .ToHashSet();

        OnFamilyCompositionChanged(instanceIds);
    }

    public void OnFamilyCompositionRemoved(EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        var instanceIds = pack
            .Select(p => p.EventArgs.ToObjectId)
            .ToHashSet();

        OnFamilyCompositionChanged(instanceIds);
    }

    /// <summary>
    /// Added and removed references both lead here, so each controller invalidates family
    /// compositions the same way.
    /// </summary>
    private void OnFamilyCompositionChanged(IReadOnlySet<InstanceId> instanceIds)
    {
        lock (_syncRoot)
        {
            foreach (var mergedObjectsPropertiesController in _mergedObjectsPropertiesControllers.Values)
            {
                mergedObjectsPropertiesController.InvalidateFamilyCompositions(instanceIds);
            }
        }
    }

    /// <summary>
    /// Disposes each controller still held before clearing the dictionary, so all of them are
    /// disposed along with this object.
    /// </summary>
    protected override void FreeManagedResources()
    {
        foreach (var controller in _mergedObjectsPropertiesControllers.Values)
        {
            controller.Dispose();
        }

        _mergedObjectsPropertiesControllers.Clear();
    }
}
