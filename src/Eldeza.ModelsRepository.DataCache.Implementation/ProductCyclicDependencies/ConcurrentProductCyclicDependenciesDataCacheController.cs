/*
 * Keeps cached records of cyclic product nesting up to date, listing which products contain
 * products that lead back to them. Reference add and remove events and top-level data cache
 * changes are each turned into an invalidation event that this class publishes to itself, so work
 * from several sources is batched into one handler. Under a lock, that handler first runs cheap
 * tests that can rule out any effect on cycles, and only otherwise rescans every product. The new
 * snapshot replaces the old one, and per-product and project-wide cache entries are pushed when
 * the cyclic names differ. Subscribe must run first, and it also performs the initial
 * uncancellable scan.
 */
using System.Collections.Concurrent;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

/// <summary>
/// The last subscriber interface is keyed by this class's own type, which is why every Publish call
/// passes typeof(ConcurrentProductCyclicDependenciesDataCacheController) as the source.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductCyclicDependenciesDataCacheController: IConcurrentEventRouterSubscriber,
    IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber,
    IConcurrentEventSubscriber<ConcurrentProductCyclicDependenciesDataCacheController, ProductCyclicDependenciesInvalidateEventArgs,
        ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// Wait after re-queuing a cancelled update, so the retry is not attempted straight away.
    /// </summary>
    private const int AdditionalDelayBetweenIterationsMs = 500;
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentServerRepository _serverRepository;
    private readonly IProductTraverser _productTraverser;
    private readonly IConcurrentDataCacheInternal<IProjectProductCyclicDependenciesData> _projectProductCyclicDependenciesDataCache;
    private readonly IConcurrentDataCacheInternal<IProductCyclicDependenciesData> _productCyclicDependenciesDataCache;
    private readonly IConcurrentEventPublisher _eventPublisher;
    /// <summary>
    /// Guards the two snapshot fields below and the cache pushes, so one scan and its push never
    /// interleave with another.
    /// </summary>
    private readonly object _syncRoot = new();
    /// <summary>
    /// For each containing product, the names of the products that close a cycle under it. The
    /// whole map is replaced after each scan and never changed in place.
    /// </summary>
    private IReadOnlyDictionary<ProductId, IProductCyclicDependenciesData> _cyclicDependencies
        = new Dictionary<ProductId, IProductCyclicDependenciesData>();

    /// <summary>
    /// Model ids of every product on either side of a detected cycle, used to decide whether a
    /// changed product can affect the cached names.
    /// </summary>
    private IReadOnlySet<ModelId> _cyclicProductModelIds = new HashSet<ModelId>();
    
    public ConcurrentProductCyclicDependenciesDataCacheController(
        IConcurrentRepository repository,
        IConcurrentServerRepository serverRepository,
        IProductTraverser productTraverser, 
        IConcurrentDataCacheInternal<IProjectProductCyclicDependenciesData> projectProductCyclicDependenciesDataCache,
        IConcurrentDataCacheInternal<IProductCyclicDependenciesData> productCyclicDependenciesDataCache,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        Guard.ThrowIf.Argument.IsNull(productTraverser);
        Guard.ThrowIf.Argument.IsNull(projectProductCyclicDependenciesDataCache);
        Guard.ThrowIf.Argument.IsNull(productCyclicDependenciesDataCache);
        _repository = repository;
        _serverRepository = serverRepository;
        _productTraverser = productTraverser;
        _projectProductCyclicDependenciesDataCache = projectProductCyclicDependenciesDataCache;
        _productCyclicDependenciesDataCache = productCyclicDependenciesDataCache;
        _eventPublisher = eventPublisher;
    }

    public void Subscribe(IConcurrentEventRouter eventRouter)
    {
        Guard.ThrowIf.Argument.IsNull(eventRouter);
        eventRouter.With<IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>().ForProducts()
            .SubscribeOnAddInstances(OnNestedInstancesCollectionInsertChanged)
            .SubscribeOnRemoveInstances(OnNestedInstancesCollectionRemoveChanged);
        // Handlers are attached before the initial scan, so a change made during the scan still
        // raises an invalidation, which the lock makes wait until the scan has finished.
        SynchronizeDataCache();
    }
    
    /// <summary>
    /// Runs without cancellation support, so the first snapshot is always complete. It pushes to
    /// the caches unconditionally, even with no cycles, so the project-wide entry exists from the
    /// start.
    /// </summary>
    private void SynchronizeDataCache()
    {
        lock (_syncRoot)
        {
            using var readConnection = _repository.ReadConnection(true);
            var (cyclicDependencies, cyclicProductModelIds) = FindCyclicDependencies(readConnection, supportCancellation: false);
            _cyclicDependencies = cyclicDependencies;
            _cyclicProductModelIds = cyclicProductModelIds;
            PushProjectCyclicDependenciesDataToCache();
        }
    }

    /// <summary>
    /// Each top-level cache change is treated as a possible product-name change. Each message's
    /// InstanceId becomes a ProductId, so three messages give a list of three ids, which the
    /// invalidation handler de-duplicates later.
    /// </summary>
    public Task OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        _eventPublisher.Publish(
            typeof(ConcurrentProductCyclicDependenciesDataCacheController),
            new ProductCyclicDependenciesInvalidateEventArgs(
                pack.Select(message =>
                {
                    var instanceId = message.EventArgs.InstanceId;
                    return new ProductId(instanceId);
                }).ToList(),
            Array.Empty<ReferenceCollectionFieldItemAddedEventArgs>(),
            Array.Empty<ReferenceCollectionFieldItemRemovedEventArgs>()));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Forwards added references without checking them here. The cycle test happens later in
    /// ClosesCycle, inside the batched handler.
    /// </summary>
    private void OnNestedInstancesCollectionInsertChanged(EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack)
    {
        _eventPublisher.Publish(
            typeof(ConcurrentProductCyclicDependenciesDataCacheController),
            new ProductCyclicDependenciesInvalidateEventArgs(
            Array.Empty<ProductId>(),
            pack.Select(message => message.EventArgs).ToList(),
            Array.Empty<ReferenceCollectionFieldItemRemovedEventArgs>()));
    }

    /// <summary>
    /// Removals go in the third slot. Removing a reference can only break cycles, a fact
    /// IsFullCheckRequired relies on.
    /// </summary>
    private void OnNestedInstancesCollectionRemoveChanged(EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack)
    {
        _eventPublisher.Publish(
            typeof(ConcurrentProductCyclicDependenciesDataCacheController),
            new ProductCyclicDependenciesInvalidateEventArgs(
            Array.Empty<ProductId>(),
            Array.Empty<ReferenceCollectionFieldItemAddedEventArgs>(),
            pack.Select(message => message.EventArgs).ToList()));
    }
    
    public async Task OnRaise(EventPack<ProductCyclicDependenciesInvalidateEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        // Merges all queued invalidations: changed ids are de-duplicated, while add and remove
        // events are concatenated as they are.
        var changedProductIds = pack.SelectMany(message => message.EventArgs.ChangedProductNameIds).Distinct()
            .ToList();
        var addedEvents = pack.SelectMany(message => message.EventArgs.ItemAddedArgs).ToList();
        var removedEvents = pack.SelectMany(message => message.EventArgs.ItemRemovedArgs).ToList();
        try
        {
            UpdateCyclicDependencies(changedProductIds, addedEvents, removedEvents);
        }
        catch (OperationCanceledException)
        {
            // When the scan or the reachability checks are cancelled, the whole merged batch is
            // published again so no change is lost, and the handler waits before returning.
            _eventPublisher.Publish(
                typeof(ConcurrentProductCyclicDependenciesDataCacheController),
                new ProductCyclicDependenciesInvalidateEventArgs(
                changedProductIds, addedEvents, removedEvents));
            await Task.Delay(AdditionalDelayBetweenIterationsMs).ConfigureAwait(false);
        }
    }
    
    private void UpdateCyclicDependencies(IReadOnlyCollection<ProductId> changedProductIds,
        IReadOnlyCollection<ReferenceCollectionFieldItemAddedEventArgs> addedEvents,
        IReadOnlyCollection<ReferenceCollectionFieldItemRemovedEventArgs> removedEvents)
    {
        lock (_syncRoot)
        {
            // A fresh read connection taken under the lock means the cheap tests and the rescan
            // see the same repository state.
            using var readConnection = _repository.ReadConnection(true);
            if (!IsFullCheckRequired(changedProductIds, addedEvents, removedEvents, readConnection))
            {
                // Skipping here leaves both snapshots and the caches untouched.
                return;
            }
            var (cyclicDependencies, cyclicProductModelIds) = FindCyclicDependencies(readConnection, supportCancellation: true);
            // The comparison happens before the fields are overwritten. The model id set is still
            // replaced when the names match.
            var isSynchronizationRequired = !HaveSameNames(cyclicDependencies, _cyclicDependencies);
            _cyclicDependencies = cyclicDependencies;
            _cyclicProductModelIds = cyclicProductModelIds;
            if (isSynchronizationRequired)
            {
                PushProjectCyclicDependenciesDataToCache();
            }
        }
    }
    
    private bool IsFullCheckRequired(IReadOnlyCollection<ProductId> changedProductIds,
        IReadOnlyCollection<ReferenceCollectionFieldItemAddedEventArgs> addedEvents,
        IReadOnlyCollection<ReferenceCollectionFieldItemRemovedEventArgs> removedEvents,
        IRepositoryReadConnection readConnection)
    {
        // Removals matter only when some cycle exists. With an empty snapshot, removing a
        // reference cannot create one.
        if (removedEvents.Count != 0 && _cyclicDependencies.Count != 0)
        {
            return true;
        }
        // A changed product outside every known cycle cannot alter the stored names.
        if (changedProductIds.Any(productId => _cyclicProductModelIds.Contains(productId.ModelId)))
        {
            return true;
        }
        // Otherwise, only an added reference that creates a new cycle forces a rescan.
        return addedEvents.Any(addedEvent => ClosesCycle(addedEvent, readConnection));
    }

    /// <summary>
    /// ToObjectId is the product receiving the new instance, and ReferencedObjectId is the inserted
    /// instance. A cycle is closed when the receiver can be reached from the inserted instance's
    /// product. For example, if A already nests B and an instance of A is added to B, the walk from
    /// A reaches B and returns true. If either id cannot be resolved, the event is ignored.
    /// </summary>
    private static bool ClosesCycle(ReferenceCollectionFieldItemAddedEventArgs addedEvent,
        IRepositoryReadConnection readConnection)
    {
        if (ProductId.TryCreate(addedEvent.ToObjectId, out var insertedProductId) &&
            readConnection.TryGetProductInstance(new ProductInstanceId(addedEvent.ReferencedObjectId), out var referencedInstance))
        {
            return IsReachable(insertedProductId.ModelId, referencedInstance.Product, readConnection);
        }
        return false;
    }

    /// <summary>
    /// Iterative depth-first walk over nested instances. The visited set holds model ids, so each
    /// product is expanded at most once and existing cycles cannot loop forever. It returns true as
    /// soon as the target is popped, including when the start product is the target itself.
    /// </summary>
    private static bool IsReachable(ModelId targetModelId, IReadOnlyProduct startProduct, IRepositoryReadConnection readConnection)
    {
        var visited = new HashSet<ModelId>(){startProduct.ProductId};
        var stack = new Stack<IReadOnlyProduct>();
        stack.Push(startProduct);
        while (stack.Count != 0)
        {
            // Checked once per popped product so a long walk can be cancelled. The resulting
            // exception reaches the catch in OnRaise.
            readConnection.ThrowIfCancellationRequested();
            var product = stack.Pop();
            if (product.ProductId.Equals(targetModelId))
            {
                return true;
            }
            foreach (var nestedInstance in product.NestedInstances)
            {
                var nestedProduct = nestedInstance.Product;
                if (visited.Add(nestedProduct.ProductId))
                {
                    stack.Push(nestedProduct);
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Walks every product in preorder. The traverser's second callback receives a parent and a
    /// cyclic composition, and each such pair adds the cyclic product's name to the parent's entry
    /// and both model ids to the set. With supportCancellation false, the walk cannot be
    /// interrupted.
    /// </summary>
    private (IReadOnlyDictionary<ProductId, IProductCyclicDependenciesData> CyclicDependencies,
        IReadOnlySet<ModelId> CyclicProductModelIds) FindCyclicDependencies(
        IRepositoryReadConnection readConnection, bool supportCancellation)
    {
        var cyclicDependencies = new Dictionary<ProductId, IProductCyclicDependenciesData>();
        var cyclicProductModelIds = new HashSet<ModelId>();
        foreach (var product in readConnection.GetProducts())
        {
            _productTraverser.PreorderTraversal(product,
                _ =>
                {
                    if (supportCancellation)
                    {
                        readConnection.ThrowIfCancellationRequested();
                    }
                    return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
                },
                (parentProduct, cyclicProductInstanceComposition) =>
                {
                    if (supportCancellation)
                    {
                        readConnection.ThrowIfCancellationRequested();
                    }
                    var product = cyclicProductInstanceComposition.GetProduct();
                    // Entries are created on demand, so a product appears in the dictionary only
                    // when at least one cycle was reported under it.
                    if (!cyclicDependencies.TryGetValue(parentProduct.Id, out var cyclicProductDependencies))
                    {
                        cyclicProductDependencies = new ProductCyclicDependenciesData(parentProduct.GetProductName());
                        cyclicDependencies.Add(parentProduct.Id, cyclicProductDependencies);
                    }
                    cyclicProductDependencies.Add(product.GetProductName());
                    cyclicProductModelIds.Add(parentProduct.ProductId);
                    cyclicProductModelIds.Add(product.ProductId);
                });
        }
        return (cyclicDependencies, cyclicProductModelIds);
    }

    /// <summary>
    /// True only when both maps have the same keys and each pair of values reports the same names.
    /// Equal counts plus every key being found is enough to rule out extra keys on the other side.
    /// </summary>
    private static bool HaveSameNames(IReadOnlyDictionary<ProductId, IProductCyclicDependenciesData> cyclicDependencies, 
        IReadOnlyDictionary<ProductId, IProductCyclicDependenciesData> otherCyclicDependencies)
    {
        return cyclicDependencies.Count == otherCyclicDependencies.Count && cyclicDependencies.All(pair =>
        {
            return otherCyclicDependencies.TryGetValue(pair.Key, out var otherCyclicDependency) && pair.Value.HasSameNamesAs(otherCyclicDependency);
        });
    }

    /// <summary>
    /// Reuses an existing per-product cache entry when it already holds the same names and pushes
    /// new data only for products whose names changed. It then always pushes a new project-wide
    /// record listing the entries, keyed by the server repository id.
    /// </summary>
    private void PushProjectCyclicDependenciesDataToCache()
    {
        var diagramItemDataCacheEntries = new List<IDataCacheEntry<IProductCyclicDependenciesData>>();
        foreach (var (objectId, cyclicDependenciesData) in _cyclicDependencies)
        {
            if (_productCyclicDependenciesDataCache.TryGetCacheEntry(objectId.AsUntyped(), out var cacheEntry) &&
                cacheEntry.ContainsDataWithSameNamesAs(cyclicDependenciesData))
            {
                diagramItemDataCacheEntries.Add(cacheEntry);
                continue;
            }
            var diagramItemDataCacheEntry = _productCyclicDependenciesDataCache.PushData(objectId.AsUntyped(),
                cyclicDependenciesData);
            diagramItemDataCacheEntries.Add(diagramItemDataCacheEntry);
        }
        // The project record lists only entries for products in the current snapshot.
        var projectProductCyclicDependenciesData = new ProjectProductCyclicDependenciesData(diagramItemDataCacheEntries);
        _projectProductCyclicDependenciesDataCache.PushData(_serverRepository.RepositoryId, projectProductCyclicDependenciesData);
    }
}
