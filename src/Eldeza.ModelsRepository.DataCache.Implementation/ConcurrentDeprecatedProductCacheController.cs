/*
 * Keeps a cache entry for each deprecated product, holding its name and the set of top-level
 * product instances that use it, and updates those entries from repository events. The constructor
 * fills the cache from every product the repository returns as deprecated. After that, three
 * handlers update it. Model add and remove events create or drop entries. Name-field changes on
 * families rewrite an entry's name. Item changes in product instance collections add or remove
 * instance ids. Two dictionaries link instance ids and model ids back to product ids, so that
 * events which carry only those ids can find the entry to change.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDeprecatedProductCacheController
    : IConcurrentEventRouterSubscriber,
        IConcurrentEventSubscriber<IRepositoryDataProvider, ModelOperationEventArgs, IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IFamily, InstancePropertyChangedEventArgs, IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// Shared cache; entries are keyed by the untyped product id.
    /// </summary>
    private readonly IConcurrentDataCacheInternal<DeprecatedProductData> _deprecatedProductDataCache;
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
    private readonly IConcurrentRepository _repository;
    /// <summary>
    /// Reverse index from each tracked top-level instance to the deprecated product whose entry
    /// lists it. A removal event carries only the instance id, so this index is how the owning
    /// entry is found.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, ProductId> _deprecatedProductIdByInstanceId = [];
    /// <summary>
    /// Links a product's model id to its product id, so model add and remove events can find and
    /// clear the entry.
    /// </summary>
    private readonly Dictionary<ModelId, ProductId> _productIdByModelId = [];
    private static readonly DataValueFieldId NameFieldId = RepositoryPropertyDescriptionDataFieldIds.Name;
    /// <summary>
    /// Held while an entry's data is read and then replaced, so concurrent handlers cannot
    /// interleave between the read and the replace and overwrite each other's changes.
    /// </summary>
    private readonly object _syncRoot = new();

    public ConcurrentDeprecatedProductCacheController(
        IConcurrentDataCacheInternal<DeprecatedProductData> deprecatedProductDataCache,
        IConcurrentRepository repository,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider);
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(deprecatedProductDataCache);
        _deprecatedProductDataCache = deprecatedProductDataCache;
        _repository = repository;
        _backwardReferenceProvider = backwardReferenceProvider;
        // Built eagerly, so the cache already reflects the repository before any event is handled.
        InitializeCacheByDeprecatedProducts();
    }

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        Guard.ThrowIf.Argument.IsNull(eventRouter);
        eventRouter.With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>()
            .ForProducts()
            .SubscribeOnChangeInstanceCollection(OnReferenceCollectionInProductChanged);
    }


    /// <summary>
    /// Handles a batch of model add and remove events. Any other event-args type throws and ends
    /// processing of the rest of the pack.
    /// </summary>
    public Task OnRaise(EventPack<ModelOperationEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // One read connection is opened for the whole pack and passed to each per-model handler.
        using var readConnection = _repository.ReadConnection(true);
        foreach (var message in pack.ToReadOnly())
        {
            switch (message.EventArgs)
            {
                case ModelAddedEventArgs eventArgs:
                    OnModelAdded(readConnection, eventArgs.ModelId);
                    break;
                case ModelRemovedEventArgs eventArgs:
                    OnModelRemoved(readConnection, eventArgs.ModelId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(message.EventArgs), message.EventArgs, null);
            }
        }

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // Reused as the out target across messages. It is only read after
        // TryGetProductAffectedByFamily has succeeded.
        IReadOnlyProduct product = default!;
        using var connection = _repository.ReadConnection(true);
        foreach (var message in pack.ToReadOnly())
        {
            // Only changes to the Name data field can change a cached entry.
            if (!message.EventArgs.FieldId.DataFieldId.Equals(NameFieldId)) continue;
            // The family must resolve to a predefined family, and some product must be affected by
            // it; otherwise the message is skipped.
            if (!connection.TryGetPredefinedFamily(message.EventArgs.FieldId.FamilyId, out var family) ||
                !_backwardReferenceProvider.TryGetProductAffectedByFamily(family, out product)) continue;
            lock (_syncRoot)
            {
                // Products without a cache entry holding data are not deprecated products tracked
                // here.
                if (!_deprecatedProductDataCache.TryGetCacheEntry(product.Id.AsUntyped(), out var entry) ||
                    !entry.TryGetData(out var data)) continue;
                var newName = product.GetPredefinedFacadeOrThrow<IProductName>().Name;
                // An ordinal match means the name is unchanged, so the update and whatever it
                // triggers in the cache are skipped.
                if (data.Name.Equals(newName, StringComparison.Ordinal)) continue;
                _deprecatedProductDataCache.UpdateData(entry, new DeprecatedProductData(newName, data.TopInstancesOfProduct));
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Collects every add and remove in the pack into one builder per product, then writes each
    /// product's new set once at the end.
    /// </summary>
    private void OnReferenceCollectionInProductChanged(EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
        using var connection = _repository.ReadConnection(true);
        // Builders are seeded from the entry's current instances, so several messages for the same
        // product all apply to the same copy.
        var productsWithChangedData = new Dictionary<ProductId, ConstantSet<ProductInstanceId>.Builder>();
        lock (_syncRoot)
        {
            foreach (var message in pack.ToReadOnly())
            {
                switch (message.EventArgs)
                {
                    case ReferenceCollectionFieldItemAddedEventArgs referenceCollectionFieldItemAddedEventArgs:
                        OnProductInstanceAdded(referenceCollectionFieldItemAddedEventArgs, connection,
                            productsWithChangedData);
                        break;
                    case ReferenceCollectionFieldItemRemovedEventArgs referenceCollectionFieldItemRemovedEventArgs:
                        OnProductInstanceRemoved(referenceCollectionFieldItemRemovedEventArgs, connection,
                            productsWithChangedData);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(message.EventArgs), message.EventArgs, null);
                }
            }

            // Runs inside the lock, so the seeded sets cannot go stale before they are written
            // back.
            UpdateProductDataCache(productsWithChangedData);
        }
    }

    private void UpdateProductDataCache(
        ReadOnlyDictionary<ProductId, ConstantSet<ProductInstanceId>.Builder> buildersOfProductsWithChangedInstances)
    {
        foreach (var (productId, instanceBuilder) in buildersOfProductsWithChangedInstances)
        {
            // An entry that lost its data after its builder was created is skipped.
            if (!_deprecatedProductDataCache.TryGetCacheEntry(
                    productId.AsUntyped(),
                    out var productDataEntry) ||
                !productDataEntry.TryGetData(out var productData))
            {
                continue;
            }

            // Keeps the existing name and replaces only the instance set.
            _deprecatedProductDataCache.UpdateData(productDataEntry, 
                new DeprecatedProductData(productData.Name,instanceBuilder.MoveToConstant()));
        }
    }

    private void OnProductInstanceAdded(ReferenceCollectionFieldItemAddedEventArgs eventArgs,
        IRepositoryReadConnection connection,
        Dictionary<ProductId, ConstantSet<ProductInstanceId>.Builder> productsWithChangedData)
    {
        // An instance that no longer resolves is ignored.
        if (!connection.TryGetProductInstance(new ProductInstanceId(eventArgs.ReferencedObjectId),
                out var productInstance)) return;
        // The instance must still belong to the product found through its model id.
        if (!connection.TryGetProduct(productInstance.Id.DataObjectId.ModelId, out var product) ||
            !product.ContainsProductInstance(productInstance))
        {
            //объекст потомок не изделия в этом случае происходить, не должно
            return;
        }

        // Only instances carrying the deprecated-object family are tracked.
        if (!productInstance.ContainsPredefinedFamilies<IDeprecatedObject>()) return;
        // Fails unless the product already has cached data, so additions never create new entries.
        // The extra capacity of 1 makes room for this instance.
        if (!TryGetOrCreateNewDeprecatedInstancesBuilder(productsWithChangedData,
                productInstance.Product.Id, 1, out var newDeprecatedInstancesBuilder)) return;

        // Recorded so that a later removal of this instance can find its entry.
        _deprecatedProductIdByInstanceId[productInstance.Id] = productInstance.Product.Id;

        newDeprecatedInstancesBuilder.Add(productInstance.Id);
    }

    private void OnProductInstanceRemoved(ReferenceCollectionFieldItemRemovedEventArgs eventArgs,
        IRepositoryReadConnection connection,
        Dictionary<ProductId, ConstantSet<ProductInstanceId>.Builder> productsWithChangedData)
    {
        // The removed object may no longer resolve, so the id is rebuilt from the event.
        var id = new ProductInstanceId(eventArgs.ReferencedObjectId);
        if (connection.TryGetProductInstance(id, out var productInstance))
        {
            if (connection.TryGetProduct(productInstance.Id.DataObjectId.ModelId, out var product) &&
                product.ContainsProductInstance(productInstance))
            {
                //экземпляр все ещё принадлежит изделию, это, в принципе, не должно происходить,
                //но на всякий случай перестрахуемся
                return;
            }
        }

        // Removing from the index comes first, so the mapping is dropped even if the product's
        // cache entry is already gone.
        if (!_deprecatedProductIdByInstanceId.Remove(id, out var productId))
        {
            //из кэша экземпляров этот объект не удален только в том случае если объект не устарел
            //или наследник устаревшего изделия, в отличие от добавления, этот случай контролируем
            return;
        }

        // No capacity is added, since a removal never grows the set.
        if (!TryGetOrCreateNewDeprecatedInstancesBuilder(productsWithChangedData,
                productId, 0, out var newDeprecatedInstancesBuilder)) return;
        newDeprecatedInstancesBuilder.Remove(id);
    }

    /// <summary>
    /// Returns false when the product has no cached data. Otherwise it returns the pack's builder
    /// for the product, creating and seeding it from the cached set on first use. Example: with 3
    /// cached instances and additionCapacity 1, the new builder gets capacity 4 and starts with
    /// those 3 ids.
    /// </summary>
    private bool TryGetOrCreateNewDeprecatedInstancesBuilder(
        Dictionary<ProductId, ConstantSet<ProductInstanceId>.Builder> productsWithChangedData,
        ProductId productId,
        int additionCapacity,
        out ConstantSet<ProductInstanceId>.Builder newDeprecatedInstancesBuilder)
    {
        if (!_deprecatedProductDataCache.TryGetCachedData(productId.AsUntyped(),
                     out var productNameAndTopInstances))
        {
            newDeprecatedInstancesBuilder = default!;
            return false;
        }

        // A second message for the same product reuses this builder and does not re-seed it.
        if (!productsWithChangedData.TryGetValue(productId, out newDeprecatedInstancesBuilder!))
        {
            newDeprecatedInstancesBuilder =
                ConstantSet.CreateBuilder<ProductInstanceId>(productNameAndTopInstances.TopInstancesOfProduct.Count +
                                                             additionCapacity);
            newDeprecatedInstancesBuilder.AddRangeReadOnly(productNameAndTopInstances.TopInstancesOfProduct);
            productsWithChangedData.Add(productId, newDeprecatedInstancesBuilder);
        }

        return true;
    }

    private void InitializeCacheByDeprecatedProducts()
    {
        using var readConnection = _repository.ReadConnection(true);
        {
            // Enumerates the deprecated products. Each one becomes a cache entry with
            // its top-level users.
            foreach (var deprecatedProduct in readConnection.GetProducts(ObjectAccessStrategy.Deprecated).ToReadOnly())
            {
                CreateAndPushDeprecatedProductData(readConnection, deprecatedProduct);
            }
        }
    }

    /// <summary>
    /// If the model resolves as a deprecated product, an entry is created if missing. Otherwise any
    /// entry linked to this model id is cleared.
    /// </summary>
    private void OnModelRemoved(IRepositoryReadConnection readConnection, ModelId modelId)
    {
        if (!readConnection.TryGetProduct(modelId, out var deprecatedProduct,
                ObjectAccessStrategy.Deprecated))
        {
            //это не объект изделия или не устаревшее изделие
            if (!_productIdByModelId.Remove(modelId, out var productId)) return;
            _deprecatedProductDataCache.ClearData(productId.AsUntyped());
            return;
        }

        // Only the creation path takes the lock.
        lock (_syncRoot)
        {
            CreateAndPushDeprecatedProductData(readConnection, deprecatedProduct);
        }
    }

    /// <summary>
    /// Builds one product's entry from its top-level backward references and records every reverse
    /// mapping it needs.
    /// </summary>
    private void CreateAndPushDeprecatedProductData(IRepositoryReadConnection readConnection,
        IReadOnlyProduct deprecatedProduct)
    {
        // Makes the call idempotent, so a product that already has an entry is neither rebuilt nor
        // mapped again.
        if (_deprecatedProductDataCache.ContainsCachedData<DeprecatedProductData>(deprecatedProduct.Id.AsUntyped()))
        {
            return;
        }

        var backwardReferences =
            _backwardReferenceProvider.GetTopLevelBackwardReferences(deprecatedProduct, readConnection);
        // Starts with capacity 0 because the number of references is not known in advance.
        var topLevelChildrenOfDeprecatedProduct = ConstantSet.CreateBuilder<ProductInstanceId>(0);
        foreach (var backwardReference in backwardReferences)
        {
            // Indexes each referencing instance so that removal events can find this product.
            _deprecatedProductIdByInstanceId[backwardReference.Id] = deprecatedProduct.Id;
            topLevelChildrenOfDeprecatedProduct.Add(backwardReference.Id);
        }

        // IReadOnlyProduct.ProductId is the product's model id (Id's ModelId), the key OnModelRemoved
        // and OnModelAdded look the entry up again with.
        _productIdByModelId[deprecatedProduct.ProductId] = deprecatedProduct.Id;
        var productName =
            new DeprecatedProductData(
                deprecatedProduct.GetPredefinedFacadeOrThrow<IProductName>().Name,
                topLevelChildrenOfDeprecatedProduct.MoveToConstant());
        // Pushed last, after both indexes are filled.
        _deprecatedProductDataCache.PushData(deprecatedProduct.Id.AsUntyped(), productName);
    }

    /// <summary>
    /// When a model arrives and no longer resolves as deprecated, its entry and every reverse
    /// mapping it owns are dropped.
    /// </summary>
    private void OnModelAdded(IRepositoryReadConnection readConnection, ModelId modelId)
    {
        // A model that is still deprecated keeps its entry.
        if (readConnection.TryGetProduct(modelId, out _,
                ObjectAccessStrategy.Deprecated)) return;
        // A model id that was never linked to an entry needs no work.
        if (!_productIdByModelId.Remove(modelId, out var productId)) return;
        lock (_syncRoot)
        {
            if (!_deprecatedProductDataCache.TryGetCacheEntry(productId.AsUntyped(), out var dataCacheEntry) ||
                !dataCacheEntry.TryGetData(out var data)) return;

            // The entry's instance list is the source of truth for which reverse mappings to
            // remove.
            foreach (var productInstanceId in data.TopInstancesOfProduct)
            {
                _deprecatedProductIdByInstanceId.Remove(productInstanceId);
            }

            // Clears through the entry object fetched inside the lock.
            _deprecatedProductDataCache.ClearData(dataCacheEntry);
        }
    }
}
