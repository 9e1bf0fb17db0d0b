/*
 * Keeps a project-level list of unique-id clashes up to date: products across the repository's
 * models that share a ModelObjectId, and family descriptions that share a FacadeId. Model added
 * and removed events only republish an invalidation event back to this controller. Its handler,
 * like the constructor, rebuilds both groupings from fresh read connections. Every group with more
 * than one member is pushed as its own product or family violation cache entry, and those entries
 * are gathered into one project entry pushed under the server repository id. The project entry is
 * pushed only when the per-id ModelId sets differ from the snapshot kept in two fields since the
 * last push.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.DataCacheControllers;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;

/// <summary>
/// Handles three events: model additions and removals from the data provider, published by timer,
/// and its own invalidation event under a loop publish strategy; all three may run on any thread.
/// </summary>
[Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentUniqueIdViolationsDataCacheController : 
    IConcurrentEventSubscriber<IRepositoryDataProvider, ModelAddedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>, 
    IConcurrentEventSubscriber<IRepositoryDataProvider, ModelRemovedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<ConcurrentUniqueIdViolationsDataCacheController, InvalidateUniqueViolationsEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentRepository                                 _repository;
    private readonly IConcurrentServerRepository                           _serverRepository;
    private readonly IConcurrentCacheAccess<IProductName>                  _productNameCacheAccess;
    private readonly IConcurrentFamilyFacadeDataController                 _familyFacadeDataController;
    private readonly IConcurrentEventPublisher                             _eventPublisher;
    private readonly IConcurrentDataCacheInternal<IProjectUniqueIdViolationsData> _projectIdViolationsCache;
    private readonly IConcurrentDataCacheInternal<IProductUniqueIdViolationData>  _productIdViolationDataCache;
    private readonly IConcurrentDataCacheInternal<IFamilyUniqueIdViolationData>   _familyIdViolationDataCache;
    /// <summary>
    /// ModelIds per clashing product object id as of the last project push. It starts empty and is
    /// replaced whole, never edited, so a first run that finds no clashes pushes no project entry.
    /// </summary>
    private          IReadOnlyDictionary<ModelObjectId,  HashSet<ModelId>>        _currentProductViolationsInfo = new Dictionary<ModelObjectId, HashSet<ModelId>>();
    /// <summary>
    /// Same snapshot for clashing family facade ids, compared and replaced together with the
    /// product one.
    /// </summary>
    private          IReadOnlyDictionary<FamilyFacadeId, HashSet<ModelId>>        _currentFamilyViolationsInfo  = new Dictionary<FamilyFacadeId, HashSet<ModelId>>();
        
    public ConcurrentUniqueIdViolationsDataCacheController(            IConcurrentRepository                                  repository,
                                                                       IConcurrentServerRepository                            serverRepository,
                                                                       IConcurrentDataCacheInternal<IProjectUniqueIdViolationsData> projectIdViolationsCache,
                                                                       IConcurrentDataCacheInternal<IProductUniqueIdViolationData>  productIdViolationDataCache,
                                                                       IConcurrentDataCacheInternal<IFamilyUniqueIdViolationData>   familyIdViolationDataCache,
                                                                       IConcurrentCacheAccess<IProductName>                   productNameCacheAccess,
                                                                       IConcurrentFamilyCacheAccessComposition                familyCacheAccessComposition,
                                                                       IConcurrentFamilyFacadeDataController                  familyFacadeDataController,
                                                                       IConcurrentEventPublisher                              eventPublisher)
    {
        ThrowIf.Argument.IsNull(familyIdViolationDataCache);
        ThrowIf.Argument.IsNull(familyFacadeDataController);
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(productNameCacheAccess);
        // Taken only to be made first: its constructor registers the handler that creates the name cache's entries
        // asked for below.
        ThrowIf.Argument.IsNull(familyCacheAccessComposition);
        ThrowIf.Argument.IsNull(productIdViolationDataCache);
        ThrowIf.Argument.IsNull(projectIdViolationsCache);
        ThrowIf.Argument.IsNull(serverRepository);
        ThrowIf.Argument.IsNull(repository);

        _repository = repository;
        _serverRepository = serverRepository;
        _projectIdViolationsCache = projectIdViolationsCache;
        _productIdViolationDataCache = productIdViolationDataCache;
        _productNameCacheAccess = productNameCacheAccess;
        _familyFacadeDataController = familyFacadeDataController;
        _eventPublisher = eventPublisher;
        _familyIdViolationDataCache = familyIdViolationDataCache;
            
        // Builds and pushes the initial state once all fields are set, so the repository and
        // caches are read from inside the constructor.
        InvalidateViolations();
    }

    public Task OnRaise(EventPack<ModelAddedEventArgs> pack)
    {
        // The sender type matches the third subscription, so this raises the invalidation handled
        // by OnRaise for InvalidateUniqueViolationsEventArgs; the pack's contents are not used.
        _eventPublisher.Publish(typeof(ConcurrentUniqueIdViolationsDataCacheController), new InvalidateUniqueViolationsEventArgs());
        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ModelRemovedEventArgs> pack)
    {
        // A removal can end a clash just as an addition can start one, so both only raise the
        // invalidation.
        _eventPublisher.Publish(typeof(ConcurrentUniqueIdViolationsDataCacheController), new InvalidateUniqueViolationsEventArgs());

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<InvalidateUniqueViolationsEventArgs> pack)
    {
        // Recomputes everything from scratch, since the event carries no data about what changed.
        InvalidateViolations();
        return Task.CompletedTask;
    }
        
    private void InvalidateViolations()
    {
        // Products and families are read through separate read connections, each disposed when its
        // grouping method returns.
        var newGroupedProducts = GroupProducts();
        var newGroupedFamilies = GroupFamilies();
            
        PushViolationsIfChanged(newGroupedProducts, newGroupedFamilies);
    }

    /// <summary>
    /// Groups every product in the repository by its ModelObjectId; a key whose set ends with more
    /// than one description is a clash.
    /// </summary>
    private ConstantDictionary<ModelObjectId, HashSet<ProductIdentityDescription>> GroupProducts()
    {
        var builder = ConstantDictionary.CreateBuilder<ModelObjectId, HashSet<ProductIdentityDescription>>(0);

        using var connection  = _repository.ReadConnection(true);
        var products  = connection.GetProducts();

        foreach (var product in products)
        {
            var modelId = product.Id.ModelObjectId;
            ProductIdentityDescription description;

            // Only products with a predefined IProductName facade get a name entry, fetched or
            // created in the name cache by the facade's untyped family id. The rest keep a null
            // name, which ProductUniqueIdViolationData drops from its inner entries.
            if (product.TryGetPredefinedFacade(out IProductName? nameData))
            {
                var nameCacheEntry = _productNameCacheAccess.GetOrAddDataCacheEntry(nameData.FamilyId.AsUntyped());

                description = new ProductIdentityDescription(product.ProductId, nameCacheEntry);
            }
            else
            {
                description = new ProductIdentityDescription(product.ProductId, null);
            }

            // GetOrAdd creates the set on a key's first product, so a key with one product ends
            // with a one-item set.
            builder.GetOrAdd(modelId, () => new HashSet<ProductIdentityDescription>()).Add(description);
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Groups every family description by FacadeId, taking the ModelId from the facade cache entry
    /// the controller returns for that description.
    /// </summary>
    private ConstantDictionary<FamilyFacadeId, HashSet<FamilyIdentityDescription>> GroupFamilies()
    {
        var builder = ConstantDictionary.CreateBuilder<FamilyFacadeId, HashSet<FamilyIdentityDescription>>(0);

        using var connection = _repository.ReadConnection(true);

        var familyDescriptions  = connection.FamilyDescriptions;

        foreach (var description in familyDescriptions)
        {
            var cacheEntry  = _familyFacadeDataController.GetOrAddDataCacheEntry(description);
            var modelId = cacheEntry.Id.DataObjectId.ModelId;

            var familyDescription = new FamilyIdentityDescription(modelId, cacheEntry);

            builder.GetOrAdd(description.FacadeId, () => new HashSet<FamilyIdentityDescription>()).Add(familyDescription);
        }

        return builder.MoveToConstant();
    }

    private void PushViolationsIfChanged(
        ConstantDictionary<ModelObjectId, HashSet<ProductIdentityDescription>> newGroupedProducts,
        ConstantDictionary<FamilyFacadeId, HashSet<FamilyIdentityDescription>> newGroupedFamilies)
    {
        var productViolations = new List<IDataCacheEntry<IProductUniqueIdViolationData>>();
        var currentProductsGrouping = new Dictionary<ModelObjectId, HashSet<ModelId>>();

        foreach (var (id, descriptions) in newGroupedProducts)
        {
            // Single-member groups are not clashes and are skipped. For example, products in
            // models 1 and 2 sharing object id X give X → {1, 2}. If both descriptions come from
            // model 1, the ModelId set is {1}, smaller than the description count.
            if (descriptions.Count > 1)
            {
                currentProductsGrouping.GetOrAdd(id, () => new HashSet<ModelId>()).AddRange(descriptions.Select(d => d.ModelId));
                var data = new ProductUniqueIdViolationData(id.ToString(), descriptions.ToList());

                // Each violation entry is keyed by ModelId.Null plus the clashing object id, and
                // is pushed on every run even when the project entry below ends up unchanged.
                var cacheEntry = _productIdViolationDataCache.PushData(new InstanceId(new RepositoryObjectId(ModelId.Null, id)), data);

                productViolations.Add(cacheEntry);
            }
        }
        
        var familyViolations = new List<IDataCacheEntry<IFamilyUniqueIdViolationData>>();
        var currentFamiliesGrouping = new Dictionary<FamilyFacadeId, HashSet<ModelId>>();

        foreach (var (id, descriptions) in newGroupedFamilies)
        {
            if (descriptions.Count > 1)
            {
                currentFamiliesGrouping.GetOrAdd(id, () => new HashSet<ModelId>()).AddRange(descriptions.Select(d => d.ModelId));
                var data = new FamilyUniqueIdViolationData(id.ToString(), descriptions.ToList());

                // The family facade id becomes a ModelObjectId through its Guid, so family
                // violations use the same InstanceId shape as product ones.
                var cacheEntry = _familyIdViolationDataCache.PushData(new InstanceId(new RepositoryObjectId(ModelId.Null, new ModelObjectId((Guid)id))), data);

                familyViolations.Add(cacheEntry);
            }
        }

        // Compares ModelId sets only, not descriptions or names. Old {X: {1, 2}} and new {X: {1,
        // 2}} match and return early, while new {X: {1, 2, 3}} differs in count and falls through.
        // Equal counts plus every new key found with an equal set also prove that no old key is
        // missing.
        if (_currentProductViolationsInfo.Count == currentProductsGrouping.Count
            && currentProductsGrouping.All(pair => AreViolationsTheSame(pair.Key, pair.Value))
            && _currentFamilyViolationsInfo.Count == currentFamiliesGrouping.Count
            && currentFamiliesGrouping.All(pair => AreViolationsTheSame(pair.Key, pair.Value)))
        {
            return;
        }

        // Snapshots are replaced before the push, so the next run compares against what is being
        // published now.
        _currentProductViolationsInfo = currentProductsGrouping;
        _currentFamilyViolationsInfo = currentFamiliesGrouping;

        var projectViolation = new ProjectUniqueIdViolationsData(productViolations, familyViolations);
        // Pushed under the server repository id; the lists hold the entries returned by the pushes
        // above.
        _projectIdViolationsCache.PushData(_serverRepository.RepositoryId, projectViolation);
    }

    /// <summary>
    /// True only when the previous snapshot has this facade id with exactly the same ModelIds. A
    /// missing key or a size difference returns false before any element check.
    /// </summary>
    private bool AreViolationsTheSame(FamilyFacadeId facadeId, HashSet<ModelId> modelIds)
    {
        if(!_currentFamilyViolationsInfo.TryGetValue(facadeId, out var currentModelIds))
        {
            return false;
        }
        if (modelIds.Count == currentModelIds.Count)
        {
            return modelIds.All(currentModelIds.Contains);
        }
        return false;
    }
    /// <summary>
    /// Product counterpart of the overload above, reading the product snapshot; the key type picks
    /// the overload.
    /// </summary>
    private bool AreViolationsTheSame(ModelObjectId modelObjectId, HashSet<ModelId> modelIds)
    {
        if (!_currentProductViolationsInfo.TryGetValue(modelObjectId, out var currentModelIds))
        {
            return false;
        }
        if (modelIds.Count == currentModelIds.Count)
        {
            return modelIds.All(currentModelIds.Contains);
        }
        return false;
    }
}
