/*
 * Keeps a concurrent cache of parametric graphic data, keyed by family id, in step with the
 * repository. The constructor walks every product's instance tree and pushes an entry for each
 * composition that contains a predefined parametric graphic. After that, batched events are
 * reduced to a set of affected products. These events cover family and product instance property
 * changes, property descriptions, custom family description references, added models, and families
 * added to or removed from products. Each affected product's dependent entries are rebuilt through
 * UpdateFamilyCompositionAcrossHierarchy. Building an entry evaluates the composition's variables,
 * schedules a state update for product instances and links the graphic's own cache entry. Each
 * handler opens its own read connection and disposes it when it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.ParametricModeling;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling;

/// <summary>
/// A controller for the <see cref="IParametricGraphic"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentParametricGraphicCacheController
    : IConcurrentParametricGraphicCacheController,
        IConcurrentEventSubscriber<IFamily, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IProductInstance, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IRepositoryPropertyDescription, PropertyChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<ICustomFamilyDescription, ReferenceCollectionFieldItemChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IRepositoryDataProvider, ModelAddedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentParametricGraphicStateSetter _parametricGraphicStateSetter;
    private readonly IConcurrentFamilyBackwardReferenceProvider _familyBackwardReferenceProvider;
    /// <summary>
    /// Supplies the IParametricGraphic cache entry that every built ParametricGraphicData links to.
    /// </summary>
    private readonly IConcurrentCacheAccess<IParametricGraphic> _parametricGraphicCacheController;
    /// <summary>
    /// Keyed by the untyped family id; this class pushes, updates and clears its entries.
    /// </summary>
    private readonly IConcurrentDataCacheInternal<IParametricGraphicData> _parametricGraphicDataCache;
    private readonly IProductTraverser _productTraverser;

    public ConcurrentParametricGraphicCacheController(
        IConcurrentRepository repository,
        IConcurrentParametricGraphicStateSetter parametricGraphicStateSetter,
        IConcurrentFamilyBackwardReferenceProvider familyBackwardReferenceProvider,
        IConcurrentCacheAccess<IParametricGraphic> parametricGraphicCacheController,
        IConcurrentDataCacheInternal<IParametricGraphicData> parametricGraphicDataCache,
        IProductTraverser productTraverser)
    {
        ThrowIf.Argument.IsNull(repository, nameof(repository));
        ThrowIf.Argument.IsNull(parametricGraphicStateSetter, nameof(parametricGraphicStateSetter));
        ThrowIf.Argument.IsNull(familyBackwardReferenceProvider, nameof(familyBackwardReferenceProvider));
        ThrowIf.Argument.IsNull(parametricGraphicCacheController, nameof(parametricGraphicCacheController));
        ThrowIf.Argument.IsNull(parametricGraphicDataCache, nameof(parametricGraphicDataCache));
        ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));

        _repository = repository;
        _parametricGraphicStateSetter = parametricGraphicStateSetter;
        _familyBackwardReferenceProvider = familyBackwardReferenceProvider;
        _parametricGraphicCacheController = parametricGraphicCacheController;
        _parametricGraphicDataCache = parametricGraphicDataCache;
        _productTraverser = productTraverser;

        // Seeds the cache for all existing products while constructing; the connection is disposed
        // when the constructor returns.
        using var readConnection = repository.ReadConnection();
        foreach (var product in readConnection.GetProducts())
            UpdateNestedProductInstances(product);
    }

    /// <inheritdoc />
    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        ThrowIf.Argument.IsNull(eventRouter, nameof(eventRouter));

        // Product family add/remove events use a timer publication strategy, unlike the
        // interface-based subscriptions, which use the 200 ms pause strategy.
        eventRouter.With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>()
            .ForProducts()
            .SubscribeOnAddFamilies(OnFamilyToProductAdded)
            .SubscribeOnRemoveFamilies(OnFamilyFromProductRemoved);
    }

    /// <inheritdoc />
    public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(
        IReadOnlyPredefinedFamily family,
        bool forceUpdate)
    {
        ThrowIf.Argument.IsNull(family, nameof(family));
        // Without forceUpdate an existing entry for the family id is returned as is; with it, or
        // on a miss, the entry is rebuilt from the owning composition.
        if (!forceUpdate)
        {
            if (_parametricGraphicDataCache.TryGetCacheEntry(family.Id.AsUntyped(), out IDataCacheEntry<IParametricGraphicData>? dataCache))
                return dataCache;
        }

        using var readConnection = _repository.ReadConnection();
        // PushCacheEntry throws if the owning composition has no parametric graphic facade.
        if (readConnection.TryGetProductInstanceCompositionOwningFamily(family.Id, out IReadOnlyProductInstanceComposition? productInstanceComposition))
            return PushCacheEntry(productInstanceComposition.AsFamilyComposition());

        // Null when no product instance composition owns the family, so callers must handle a
        // missing entry.
        return null;
    }

    Task IConcurrentEventSubscriber<IFamily, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        using var readConnection = _repository.ReadConnection();
        // Because && binds tighter than ||, a custom family passes on its own, while a predefined
        // family passes only if its description's interface is IParametricGraphic. Each id maps to
        // the product of its top instance, and the HashSet collapses duplicates so a product hit
        // by many events is rebuilt once.
        var productIds = pack.Select(p => p.EventArgs.FieldId.FamilyId)
            .Where(id => readConnection.TryGetCustomFamily(id, out _)
                         || readConnection.TryGetPredefinedFamily(id, out var predefinedFamily)
                         && predefinedFamily.PredefinedFamilyDescription.IfaceType == typeof(IParametricGraphic))
            .Select(id => id.ProductOfTopInstance())
            .ToHashSet();

        foreach (var id in productIds)
        {
            if (readConnection.TryGetProduct(id, out var product))
                UpdateFamilyCompositionAcrossHierarchy(readConnection, product);
        }

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IProductInstance, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<InstancePropertyChangedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        using var readConnection = _repository.ReadConnection();
        // Only custom families count here, and the product is taken as the model id of the
        // family's data object rather than its top instance.
        var productIds = pack.Select(p => p.EventArgs.FieldId.FamilyId)
            .Where(id => IsCustomFamily(readConnection, id))
            .Select(id => id.DataObjectId.ModelId)
            .ToHashSet();

        foreach (var id in productIds)
        {
            if (readConnection.TryGetProduct(id, out var product))
                UpdateFamilyCompositionAcrossHierarchy(readConnection, product);
        }

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IRepositoryPropertyDescription, PropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<PropertyChangedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        // The model id of each changed property description is treated as a possible custom family
        // description; other ids are skipped in InvalidateFamilyDescriptions.
        InvalidateFamilyDescriptions(pack.Select(p => p.EventArgs.Id.DataObjectId.ModelId).ToHashSet());

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<ICustomFamilyDescription, ReferenceCollectionFieldItemChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        // Uses the model id of the referenced object, not of the description that raised the
        // event.
        InvalidateFamilyDescriptions(pack.Select(p => p.EventArgs.ReferencedObjectId.DataObjectId.ModelId).ToHashSet());

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IRepositoryDataProvider, ModelAddedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<ModelAddedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack, nameof(pack));

        using var readConnection = _repository.ReadConnection();

        // Added models that resolve to products get their whole instance tree seeded, the same way
        // the constructor does it.
        foreach (var key in pack.Select(m => m.EventArgs.ModelId).ToHashSet())
        {
            if (readConnection.TryGetProduct(key, out var product))
                UpdateNestedProductInstances(product);
        }

        return Task.CompletedTask;
    }

    private void UpdateNestedProductInstances(IReadOnlyProduct product)
    {
        // The local function returns VisitNestedNodes for every node, so the traversal never
        // prunes and reaches every nested instance.
        _productTraverser.PreorderTraversal(product, ProcessProductInstance);

        return;

        PreOrderTraverseControlFlowStatement ProcessProductInstance(IReadOnlyProductInstanceComposition productInstance)
        {
            // Only compositions containing a predefined IParametricGraphic get an entry, which
            // keeps PushCacheEntry from throwing.
            if (productInstance.ContainsPredefinedFamilies<IParametricGraphic>())
                PushCacheEntry(productInstance.AsFamilyComposition());

            return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
        }
    }

    private void InvalidateFamilyDescriptions(HashSet<ModelId> modelIds)
    {
        using var readConnection = _repository.ReadConnection();
        foreach (var modelId in modelIds)
        {
            if (!readConnection.TryGetCustomFamilyDescription(modelId, out var customFamilyDescription))
                continue;

            // Every family referencing the description is resolved to the product owning its
            // model, and that product's dependent entries are rebuilt.
            foreach (var referenceFamily in _familyBackwardReferenceProvider.GetBackwardReferences(customFamilyDescription))
            {
                if (readConnection.TryGetProduct(referenceFamily.Id.ModelId, out var referenceProduct))
                    UpdateFamilyCompositionAcrossHierarchy(readConnection, referenceProduct);
            }
        }
    }

    private void UpdateFamilyCompositionAcrossHierarchy(IRepositoryReadConnection readConnection, IReadOnlyProduct product)
    {
        // A product without a parametric graphic facade has nothing to update.
        if (!((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<IParametricGraphic>(out var graphic))
            return;

        // Visits every entry based on the graphic's family id. This instance and the connection
        // are passed as a tuple so the static local function captures nothing.
        _parametricGraphicDataCache.ForeachDataBasedOn(graphic.FamilyId.AsUntyped(), UpdateFamilyComposition, (this, readConnection));

        return;

        static void UpdateFamilyComposition((ConcurrentParametricGraphicCacheController, IRepositoryReadConnection) ctx, IDataCacheEntry<IParametricGraphicData> entry)
        {
            var readConnection = ctx.Item2;
            // Entries whose family no longer has an owning composition are left untouched rather
            // than cleared.
            if (!readConnection.TryGetProductInstanceCompositionOwningFamily(new FamilyId(entry.Id), out var productInstanceComposition))
                return;

            // Reaching this means the owning composition lost its graphic facade, which is treated
            // as an invalid state.
            if (!productInstanceComposition.TryGetPredefinedFacade<IParametricGraphic>(out var parametricGraphic))
                throw new InvalidOperationException($"Can't get family {typeof(IParametricGraphic)} from product");

            var graphicData = ctx.Item1.CreateParametricGraphicData(parametricGraphic, productInstanceComposition.AsFamilyComposition());
            // Replaces the data inside the existing entry, so holders of that entry see the new
            // values.
            ctx.Item1._parametricGraphicDataCache.UpdateData(entry, graphicData);
        }
    }

    private void OnFamilyToProductAdded(EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack)
    {
        // ToObjectId is the product receiving the family; every such product is rebuilt whatever
        // kind of family was added.
        ReadOnlySet<ProductId> productIds = pack.Select(p => new ProductId(p.EventArgs.ToObjectId)).ToHashSet();

        using var readConnection = _repository.ReadConnection();
        OnFamilyInProductChanged(readConnection, productIds);
    }

    private void OnFamilyFromProductRemoved(EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack)
    {
        using var readConnection = _repository.ReadConnection();

        HashSet<FamilyId> familyIds = new HashSet<FamilyId>();
        HashSet<ProductId> productIds = new HashSet<ProductId>();
        foreach (var message in pack)
        {
            FamilyId familyId = new FamilyId(message.EventArgs.ReferencedObjectId);
            // Only removals of parametric graphic or custom families mark the product for a
            // rebuild.
            if (IsParametricGraphicOrCustomFamily(readConnection, familyId))
            {
                productIds.Add(new ProductId(message.EventArgs.ToObjectId));
                // Custom families are not cleared from the cache; only predefined graphic families
                // and unresolved ids are.
                if (!IsCustomFamily(readConnection, familyId))
                    familyIds.Add(familyId);
            }
        }

        // Rebuilding runs before clearing, so entries for removed families are cleared after
        // dependent products have been updated.
        OnFamilyInProductChanged(readConnection, productIds);

        ClearCacheEntry(familyIds);
    }

    private static bool IsCustomFamily(IRepositoryReadAccess readConnection, FamilyId familyId)
    {
        return readConnection.TryGetCustomFamily(familyId, out _);
    }

    private static bool IsParametricGraphicOrCustomFamily(IRepositoryReadAccess readConnection, FamilyId familyId)
    {
        // Returns false only for an id that resolves to a predefined family that is not an
        // IParametricGraphic. Custom families and ids that resolve to no predefined family both
        // return true; for example, a predefined non-graphic family gives false.
        var readOnlyPredefinedFamily = null as IReadOnlyPredefinedFamily;
        if (readConnection.TryGetPredefinedFamily(familyId, out readOnlyPredefinedFamily) && !readOnlyPredefinedFamily.TryCast<IParametricGraphic>(out var _))
            return false;

        return true;
    }

    private void OnFamilyInProductChanged(IRepositoryReadConnection readConnection, ReadOnlySet<ProductId> productIds)
    {
        foreach (var productId in productIds)
        {
            if (readConnection.TryGetProduct(productId, out IReadOnlyProduct? product))
                UpdateFamilyCompositionAcrossHierarchy(readConnection, product);
        }
    }

    private IDataCacheEntry<IParametricGraphicData> PushCacheEntry(IReadOnlyFamilyComposition familyComposition)
    {
        // Callers are expected to check ContainsPredefinedFamilies or an owning composition first.
        if (!familyComposition.TryGetPredefinedFacade<IParametricGraphic>(out var parametricGraphic))
            throw new InvalidOperationException($"Can't get family {typeof(IParametricGraphic)} from product");

        var graphicData = CreateParametricGraphicData(parametricGraphic, familyComposition);

        // Keyed by the graphic's own family id, which is the key later used by ForeachDataBasedOn
        // and TryGetCacheEntry.
        return _parametricGraphicDataCache.PushData(parametricGraphic.FamilyId.AsUntyped(), graphicData);
    }

    private void ClearCacheEntry(ReadOnlySet<FamilyId> familyIds)
    {
        foreach (var familyId in familyIds)
        {
            // Clears every entry based on the removed family id, with this instance passed as
            // state to the static lambda.
            _parametricGraphicDataCache.ForeachDataBasedOn(familyId.AsUntyped(), static (cacheController, entry) =>
                    cacheController._parametricGraphicDataCache.ClearData(entry),
                this);
        }
    }

    private ParametricGraphicData CreateParametricGraphicData(IParametricGraphic parametricGraphic, IReadOnlyFamilyComposition familyComposition)
    {
        // The variables are evaluated once and shared by the scheduled state update and the
        // returned data.
        var dictionary = familyComposition.EvaluateParametricGraphicVariables();

        // for a product instance we schedule the parametric graphic state update
        if (familyComposition is IReadOnlyProductInstance productInstance)
            _parametricGraphicStateSetter.ScheduleParametricGraphicStateUpdate(productInstance.Id, parametricGraphic.Data, dictionary);

        // Creates the graphic's cache entry if it does not exist yet, so building data never fails
        // for lack of it.
        var cacheEntry = _parametricGraphicCacheController.GetOrAddDataCacheEntry(parametricGraphic.FamilyId.AsUntyped());
        // Grip groups are always empty in data built here.
        return new(Array.Empty<IDataCacheEntry<GripGroup>>(), cacheEntry, dictionary);
    }
}
