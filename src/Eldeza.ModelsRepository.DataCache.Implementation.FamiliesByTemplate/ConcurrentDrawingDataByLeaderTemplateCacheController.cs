/*
 * Tracks, per drawing view, which leaders are placed by template, plus the set of model ids
 * registered as leader template products, and drives an updater that recomputes drawing data for
 * those views. Callers register or forget view states and template products. Three event handlers
 * react to family property changes, instance cache changes and product cache changes: each narrows
 * the change to the affected views and passes the updater a predicate choosing the template leader
 * references to refresh. Every update call gets a new provider wrapping delegates that read the
 * shared dictionary and set, so the updater sees the state as it is at that moment.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CollectionsObjectPools;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// The container resolves one instance per matching project lifetime scope, so the view states and
/// template product set below are shared by everything resolved within that scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDrawingDataByLeaderTemplateCacheController
    : IConcurrentDrawingDataByLeaderTemplateCacheController,
        IConcurrentOnOpenDrawingViewCacheSynchronizer,
        IConcurrentEventSubscriber<IFamily, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber,
        IConcurrentEventSubscriber<IDataCacheEntry<IInstanceWithEveryFamily>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductWithEveryFamily>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentDrawingDataByLeaderTemplateCacheUpdater _drawingDataCacheUpdater;
    /// <summary>
    /// An entry exists only for views registered through OnViewWithLeadersByTemplateChanged and not
    /// yet forgotten; the updater reads it through the lookup delegate created in the constructor.
    /// </summary>
    private readonly ConcurrentDictionary<ViewId, StateOfViewWithLeadersByTemplate> _statesOfViewWithLeadersByTemplate
        = new ConcurrentDictionary<ViewId, StateOfViewWithLeadersByTemplate>();
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentInstancesDependentOnProductInstanceByFormulaProvider _dependentOnProductInstanceProvider;
    private readonly IConcurrentDataCacheWithCreation<IInstanceWithEveryFamily> _instancesWithEveryFamilyCache;
    private readonly StateOfViewWithLeadersByTemplateProvider _stateOfViewWithLeadersByTemplateProvider;
    /// <summary>
    /// Filled and emptied only by OnLeaderTemplateProductChanged and ForgetLeaderTemplateProduct;
    /// family changes outside these models are ignored, and the updater is told only these ids are
    /// valid leader templates.
    /// </summary>
    private readonly ConcurrentHashSet<ModelId> _leaderTemplateProducts = new ConcurrentHashSet<ModelId>();
    private readonly Predicate<ModelId> _isValidLeaderTemplateIdPredicate;

    public ConcurrentDrawingDataByLeaderTemplateCacheController(
        IConcurrentRepository repository,
        IConcurrentDataCacheWithCreation<IInstanceWithEveryFamily> instancesWithEveryFamilyCache,
        IConcurrentInstancesDependentOnProductInstanceByFormulaProvider dependentOnProductInstanceProvider,
        IConcurrentDrawingDataByLeaderTemplateCacheUpdater drawingDataCacheUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(drawingDataCacheUpdater);
        Guard.ThrowIf.Argument.IsNull(dependentOnProductInstanceProvider);
        Guard.ThrowIf.Argument.IsNull(instancesWithEveryFamilyCache);
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _dependentOnProductInstanceProvider = dependentOnProductInstanceProvider;
        _drawingDataCacheUpdater = drawingDataCacheUpdater;
        _instancesWithEveryFamilyCache = instancesWithEveryFamilyCache;
        // Converting the method groups once here lets each provider built in
        // GetDataForLeadersByLeaderTemplateUpdateProvider reuse the same delegate instances
        // instead of allocating new ones.
        _stateOfViewWithLeadersByTemplateProvider = TryGetStateOfViewWithLeadersByTemplate;
        _isValidLeaderTemplateIdPredicate = IsValidLeaderTemplateProduct;
    }

    /// <summary>
    /// Ensures that all the required instances of <see cref="IInstanceWithEveryFamily"/>
    /// inside drawing data are created in the cache.
    /// </summary>
    public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
    {
        // Throws when the list is a default, uninitialised struct.
        Guard.ThrowIf.Argument.IsStructNotInitialized(viewIds.IsValid);
        // The result also holds each view's template view, so template drawings get their instance
        // entries created too.
        var viewsToUpdate = CollectViewsToUpdateWithCacheCreation(viewIds);
        foreach (var viewId in viewsToUpdate)
        {
            // With ensureCacheEntryCreated the updater also creates missing instance cache entries
            // referenced by the drawing data.
            _drawingDataCacheUpdater.UpdateForWholeViewWithExistingFamilyDataReusing(viewId,
                GetDataForLeadersByLeaderTemplateUpdateProvider(), ensureCacheEntryCreated: true);
        }
    }

    public void OnViewWithLeadersByTemplateChanged(ViewId viewId,
        StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(stateOfViewWithLeadersByTemplate);
        // A view seen for the first time has no old references, so every reference in the new
        // state counts as added.
        var oldTemplateLeaderReferences = _statesOfViewWithLeadersByTemplate.TryGetValue(viewId, out var old)
            ? old.TemplateLeaderReferences
            : Array.Empty<ITemplateLeaderReference>();
        // The old references must be read before this overwrite; otherwise the diff below could
        // not tell which instance ids are new.
        _statesOfViewWithLeadersByTemplate[viewId] = stateOfViewWithLeadersByTemplate;
        _drawingDataCacheUpdater.UpdateForWholeViewWithExistingFamilyDataReusing(viewId,
            GetDataForLeadersByLeaderTemplateUpdateProvider());
        // Runs after the whole-view update. Example: old references point to instances {A, B} and
        // new ones to {B, C}; only C gets a cache entry created.
        EnsureInstanceWithEveryFamilyCacheCreatedForAddedTemplateLeaderReferences(
            oldTemplateLeaderReferences.ToReadOnly(),
            stateOfViewWithLeadersByTemplate.TemplateLeaderReferences.ToReadOnly());
    }

    public void ForgetViewWithLeadersByTemplate(ViewId viewId)
    {
        // Removal comes first, so the provider used by the following update no longer finds state
        // for this view.
        _statesOfViewWithLeadersByTemplate.TryRemove(viewId, out _);
        _drawingDataCacheUpdater.UpdateForWholeViewWithExistingFamilyDataReusing(viewId,
            GetDataForLeadersByLeaderTemplateUpdateProvider());
    }

    public void OnLeaderTemplateProductChanged(ModelId leaderTemplateProductId)
    {
        // Adding before the update lets the validity predicate already accept this product; adding
        // an id that is already present changes nothing.
        _leaderTemplateProducts.TryAdd(leaderTemplateProductId);
        // Only views holding at least one reference whose template leader lives in this model are
        // updated.
        UpdateViewsWithChangedLeadersByTemplate(templateLeaderReference =>
            templateLeaderReference.TemplateLeaderId.DataObjectId.ModelId.Equals(leaderTemplateProductId));
    }

    public void ForgetLeaderTemplateProduct(ModelId leaderTemplateProductId)
    {
        // Removing first makes the validity predicate reject this product during the update that
        // follows.
        _leaderTemplateProducts.TryRemove(leaderTemplateProductId);
        UpdateViewsWithChangedLeadersByTemplate(templateLeaderReference =>
            templateLeaderReference.TemplateLeaderId.DataObjectId.ModelId.Equals(leaderTemplateProductId));
    }

    Task IConcurrentEventSubscriber<IFamily, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<InstancePropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // The pooled set returns to the pool when the method exits; the predicate at the update
        // call captures it.
        using var changedFamiliesOnLeaderTemplateHandler = HashSetPool<FamilyId>.Instance.GetHandler(out var changedFamiliesOnLeaderTemplate);
        var eventMessages = pack.ToReadOnly();
        var changedFamiliesIds = eventMessages.Select(m => m.EventArgs.FieldId.FamilyId);
        foreach (var changedFamilyId in changedFamiliesIds)
        {
            // Keeps only families belonging to registered leader template products. If none match,
            // the set stays empty, the predicate is always false and no view is updated.
            if (_leaderTemplateProducts.Contains(changedFamilyId.DataObjectId.ModelId))
            {
                changedFamiliesOnLeaderTemplate.Add(changedFamilyId);
            }
        }
        // The set holds FamilyId values, so the match is against each reference's template leader
        // id.
        UpdateViewsWithChangedLeadersByTemplate(templateLeaderReference =>
            changedFamiliesOnLeaderTemplate.Contains(templateLeaderReference.TemplateLeaderId));
        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<IInstanceWithEveryFamily>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // Each changed instance id becomes a ProductInstanceId, and only those whose top object
        // belongs to the product being processed are handed on; the dependent provider then adds
        // instances that depend on them by formula.
        OnObjectWithEveryFamilyChanged(pack,
            (p, product) => p.AsEnumerable().Select(m => new ProductInstanceId(m.EventArgs.InstanceId))
                .Where(id => id.TopObjectId.ModelId == product.ProductId),
            _dependentOnProductInstanceProvider);
        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<IProductWithEveryFamily>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        using var handler = HashSetPool<ModelId>.Instance.GetHandler(out var changedProductIds);
        changedProductIds.EnsureCapacity(pack.Count);
        // Each message's arguments are read as AnyLevelDataCacheChangedEventArgs to get the
        // changed product's model id; the set collapses duplicates.
        changedProductIds.AddRange(pack.Select(message =>
            ((AnyLevelDataCacheChangedEventArgs)message.EventArgs).InstanceId.DataObjectId.ModelId));
        foreach (var (viewId, state) in _statesOfViewWithLeadersByTemplate)
        {
            // Every registered view of a changed product is refreshed, and the always-true
            // predicate selects all of its template leader references.
            if (changedProductIds.Contains(viewId.ModelId))
            {
                _drawingDataCacheUpdater.UpdateForChangedLeadersByTemplate(viewId,
                    GetDataForLeadersByLeaderTemplateUpdateProvider(), templateLeaderReference => true);
            }
        }

        return Task.CompletedTask;
    }

    private void UpdateViewsWithChangedLeadersByTemplate(
        Predicate<ITemplateLeaderReference> isLeaderByTemplateChanged)
    {
        // A ConcurrentDictionary may be enumerated while other threads change it; views added or
        // removed during the loop may or may not be visited.
        foreach (var (viewId, state) in _statesOfViewWithLeadersByTemplate)
        {
            // The same predicate both decides whether a view is updated and, passed on, which of
            // its references are refreshed.
            if (IsAnyLeaderByTemplateChanged(state, isLeaderByTemplateChanged))
            {
                _drawingDataCacheUpdater.UpdateForChangedLeadersByTemplate(
                    viewId, GetDataForLeadersByLeaderTemplateUpdateProvider(), isLeaderByTemplateChanged);
            }
        }
    }

    /// <summary>
    /// Stops at the first matching reference; a state with no references yields false.
    /// </summary>
    private static bool IsAnyLeaderByTemplateChanged(StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate,
        Predicate<ITemplateLeaderReference> isLeaderByTemplateChanged)
    {
        foreach (var templateLeaderReference in stateOfViewWithLeadersByTemplate.TemplateLeaderReferences.ToReadOnly())
        {
            if (isLeaderByTemplateChanged.Invoke(templateLeaderReference))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the requested views plus each one's template view. Example: V1 and V2 both using
    /// template view T give {V1, T, V2}. If a view was already added as a template, the Add check
    /// skips it, so its own template is not looked up.
    /// </summary>
    private HashSet<ViewId> CollectViewsToUpdateWithCacheCreation(ConstantList<ViewId> requiredViewIds)
    {
        // The read connection is disposed when the method returns, after all template lookups.
        using var readConnection = _repository.ReadConnection();
        var viewIdsToUpdate = new HashSet<ViewId>();
        foreach (var viewId in requiredViewIds)
        {
            if (!viewIdsToUpdate.Add(viewId))
            {
                continue;
            }

            if (TryGetDwgViewTemplateId(readConnection, viewId, out var templateViewId))
            {
                viewIdsToUpdate.Add(templateViewId);
            }
        }

        return viewIdsToUpdate;
    }

    private void EnsureInstanceWithEveryFamilyCacheCreatedForAddedTemplateLeaderReferences(
        ReadOnlyList<ITemplateLeaderReference> oldTemplateLeaderReferences,
        ReadOnlyList<ITemplateLeaderReference> newTemplateLeaderReferences)
    {
        using var instanceIdsForCreationHandler = HashSetPool<ProductInstanceId>.Instance
            .GetHandler(out var instancesForCreation);
        // Candidates start as every instance in the new references; removing the old ones leaves
        // only those newly added.
        instancesForCreation.EnsureCapacity(newTemplateLeaderReferences.Count);
        foreach (var newTemplateLeaderReference in newTemplateLeaderReferences)
        {
            instancesForCreation.Add(newTemplateLeaderReference.ProductInstanceId);
        }

        foreach (var oldTemplateLeaderReference in oldTemplateLeaderReferences)
        {
            instancesForCreation.Remove(oldTemplateLeaderReference.ProductInstanceId);
        }

        // References without a product instance carry the empty id, which must not get a cache
        // entry.
        instancesForCreation.Remove(ProductInstanceId.Empty);
        foreach (var instanceId in instancesForCreation)
        {
            // GetOrAddDataCacheEntry creates an entry only for instances the cache does not
            // already hold.
            _instancesWithEveryFamilyCache.GetOrAddDataCacheEntry(instanceId.AsUntyped());
        }
    }

    private void OnObjectWithEveryFamilyChanged<TEventArgs, TId>(EventPack<TEventArgs> pack,
        Func<EventPack<TEventArgs>, IReadOnlyProduct, IEnumerable<TId>> changedDependenciesProvider,
        IConcurrentInstancesDependentByFormulaProvider<TId> dependentsProvider)
        where TEventArgs : AnyLevelDataCacheChangedEventArgs
    {
        // Reduces the messages to the distinct top-level model ids they touch, so each product is
        // processed once even if many of its instances changed.
        var messages = pack.ToConstantSet(message => message.EventArgs.InstanceId.TopObjectId.ModelId);
        var viewsIdsAndChangedInstanceIdsChangedProducts
            = new Dictionary<ProductId, ChangedInstancesAndViews>();
        using (var readConnection = _repository.ReadConnection())
        {
            foreach (var messageModelId in messages)
            {
                // Products that cannot be read as available are skipped, along with all their
                // messages.
                if (!readConnection.TryGetProduct(messageModelId, out var product, ObjectAccessStrategy.Available))
                {
                    continue;
                }

                // Keeps only this product's views that are registered and have at least one
                // template leader reference; otherwise no update could have any effect.
                var viewIds = product.ModelViewsRead
                    .Select(view => view.Id)
                    .Where(viewId => _statesOfViewWithLeadersByTemplate.TryGetValue(viewId, out var state)
                        && state.TemplateLeaderReferences.Any())
                    .ToConstantList();
                if (!viewIds.Any())
                {
                    continue;
                }

                // Collects the changed instances together with those depending on them by formula,
                // while the read connection is still open.
                var changedInstanceIds = dependentsProvider.GetChangedAndDependentProductInstances(readConnection,
                    product, changedDependenciesProvider(pack, product));
                viewsIdsAndChangedInstanceIdsChangedProducts.Add(product.Id,
                    new ChangedInstancesAndViews(viewIds, changedInstanceIds));
            }
        }

        // Updates run only after the read connection is disposed, so the updater is never called
        // while this method holds it.
        foreach (var (_, (viewIds, changedInstanceIds)) in
                    viewsIdsAndChangedInstanceIdsChangedProducts)
        {
            foreach (var viewId in viewIds)
            {
                // Each view refreshes only the references whose product instance is in the changed
                // or dependent set of its own product.
                _drawingDataCacheUpdater.UpdateForChangedLeadersByTemplate(
                    viewId, GetDataForLeadersByLeaderTemplateUpdateProvider(),
                    templateLeaderReference =>
                        changedInstanceIds.Contains(templateLeaderReference.ProductInstanceId));
            }
        }
    }

    /// <summary>
    /// Follows the chain: view, then its current DWG view template facade, then the template
    /// product, then that product's view. Any missing link returns false with the default id.
    /// </summary>
    private static bool TryGetDwgViewTemplateId(IRepositoryReadConnection readConnection,
        ViewId viewId, out ViewId templateViewId)
    {
        templateViewId = default;
        if (!readConnection.TryGetProductView(viewId, out var view))
        {
            return false;
        }

        if (!view.TryGetPredefinedFacade<BasicData.DwgViewTemplate.ICurrentDwgViewTemplate>(out var viewTemplate))
        {
            return false;
        }

        var templateProductId = viewTemplate.TemplateProductId;
        if (!readConnection.TryGetProduct(templateProductId, out var templateProduct, ObjectAccessStrategy.Available))
        {
            return false;
        }

        // Single() throws unless the template product has exactly one model view.
        templateViewId = templateProduct.ModelViewsRead.Single().Id;
        return true;
    }

    /// <summary>
    /// A new provider is built on every call, but it only wraps the two delegates cached in the
    /// constructor, so it always reads the current shared state.
    /// </summary>
    private DataForLeadersByLeaderTemplateUpdateProvider GetDataForLeadersByLeaderTemplateUpdateProvider()
    {
        return new DataForLeadersByLeaderTemplateUpdateProvider(_stateOfViewWithLeadersByTemplateProvider,
            _isValidLeaderTemplateIdPredicate);
    }

    private bool IsValidLeaderTemplateProduct(ModelId modelId)
    {
        return _leaderTemplateProducts.Contains(modelId);
    }

    private bool TryGetStateOfViewWithLeadersByTemplate(ViewId viewId,
        [MaybeNullWhen(false)] out StateOfViewWithLeadersByTemplate state)
    {
        return _statesOfViewWithLeadersByTemplate.TryGetValue(viewId, out state);
    }

    /// <summary>
    /// Pairs the views to update with the instance ids that changed for one product; it is
    /// deconstructed in the update loop of OnObjectWithEveryFamilyChanged.
    /// </summary>
    private readonly record struct ChangedInstancesAndViews(ConstantList<ViewId> ViewIds,
        ConstantSet<ProductInstanceId> ChangedInstanceIds);
}
