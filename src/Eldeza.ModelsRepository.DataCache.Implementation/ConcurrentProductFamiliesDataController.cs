/*
 * Keeps cached per-product family lists in step with the repository. A cache entry request creates
 * the entry and publishes an initialization event, which OnRaise handles by filling the entry.
 * Later family add and remove events refresh the same entries. All three paths meet in
 * SynchronizeCache, which reads each affected product once and either rebuilds its family facade
 * list or clears the data when the product is gone.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductFamiliesDataController : IConcurrentProductFamiliesDataController, IConcurrentEventSubscriber<IProductFamiliesData, InitializeDataCacheEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentFamilyFacadeDataController _familyFacadeDataController;
    private readonly IConcurrentDataCacheInternal<IProductFamiliesData> _productFamiliesDataCache;
    private readonly IConcurrentRepository _repository;

    public ConcurrentProductFamiliesDataController(IConcurrentRepository repository,
        IConcurrentDataCacheInternal<IProductFamiliesData> productFamiliesDataCache,
        IConcurrentFamilyFacadeDataController familyFacadeDataController, IConcurrentEventPublisher eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(familyFacadeDataController);
        ThrowIf.Argument.IsNull(productFamiliesDataCache);
        ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _familyFacadeDataController = familyFacadeDataController;
        _productFamiliesDataCache = productFamiliesDataCache;
        // The entry must exist before publishing, because SynchronizeCache skips any product whose
        // cache entry it cannot find.
        _productFamiliesDataCache.DataCacheEntryRequested += args =>
        {
            ThrowIf.Invariant.Failed(!args.Id.IsEmpty(), "Can'not create cache entry for empty id");
            _productFamiliesDataCache.EnsureCacheEntryCreated(args!.Id);
            eventPublisher.Publish(typeof(IProductFamiliesData), args);
        };
    }

    /// <summary>
    /// The event's ToObjectId is read as the product id, so these handlers refresh the products
    /// whose family references changed.
    /// </summary>
    public void OnFamiliesAdded(EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack);
        SynchronizeCache(pack, x => x!.ToObjectId);
    }

    public void OnFamiliesRemoved(EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack);
        SynchronizeCache(pack, x => x!.ToObjectId);
    }

    private void SynchronizeCache<T>(EventPack<T> pack, Func<T, InstanceId> productIdSelector) where T : EventArgs
    {
        // Duplicates collapse in the hash set: a pack with two events for product A and one for B
        // yields {A, B} and two repository lookups.
        var productIdList = pack.Select(x =>
            new ProductId(productIdSelector(x.EventArgs))).ToHashSet();
        // One read connection serves every product in the pack and is disposed when the method
        // returns.
        using var readConnection = _repository.ReadConnection();
        foreach (var productId in productIdList)
        {
            if (!_productFamiliesDataCache.TryGetCacheEntry(productId.AsUntyped(),
                    out IDataCacheEntry<IProductFamiliesData>? cacheEntry))
                continue;
            // A product missing from the repository has its entry's data cleared rather than left
            // stale.
            if (readConnection.TryGetProduct(productId, out var product))
                _productFamiliesDataCache.UpdateData(cacheEntry, CreateData(product));
            else
                _productFamiliesDataCache.ClearData(cacheEntry);
        }
    }

    #region IConcurrentEventSubscriber<IProductFamiliesData,InitializeDataCacheEventArgs> Members

    /// <summary>
    /// Runs synchronously and returns a completed task; here the event's Id is taken as the product
    /// id.
    /// </summary>
    Task
        IConcurrentEventSubscriber<IProductFamiliesData, InitializeDataCacheEventArgs, IStraightPublishStrategy,
            IAnyThreadExecutorStrategy>.OnRaise(EventPack<InitializeDataCacheEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack);
        SynchronizeCache(pack, x => x!.Id);
        return Task.CompletedTask;
    }

    #endregion

    #region Private Methods

    private IProductFamiliesData CreateData(IReadOnlyProduct product)
    {
        // One family facade entry per family, taken from GetOrAddDataCacheEntry, so the product
        // data holds cache entries rather than family data itself.
        var builder = ConstantList.CreateBuilder<IDataCacheEntry<IFamilyFacadeData>>(0);
        foreach (var familyDescription in product.Families.Select(x => x!.FamilyDescription))
            builder.Add(_familyFacadeDataController.GetOrAddDataCacheEntry(familyDescription));
        return new ProductFamilyFacadesData(builder.MoveToConstant());
    }

    #endregion
}
