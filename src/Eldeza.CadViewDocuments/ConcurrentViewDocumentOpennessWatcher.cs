/*
 * Keeps, for each product, the set of its view ids and turns product and project cache changes
 * into attach and close calls. The constructor fills the map from the repository's current
 * products. A product change diffs that product's stored views against its current views: new ones
 * go to the DWG attacher and vanished ones go to every view-removing reactor. A project change
 * adds entries for new products and closes all views of products that are gone. Both handlers
 * change the map under one lock, so their diffs never interleave.
 */
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Prisarix.Extensions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewDocumentOpennessWatcher :
    IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<IProjectData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber
{
    /// <summary>
    /// Maps a product instance id to the view ids last seen for it. The HashSet values are not
    /// thread-safe, so after construction they are changed only while holding _syncRoot.
    /// </summary>
    readonly ConcurrentDictionary<InstanceId, HashSet<ViewId>> _productViews = new();
    readonly object _syncRoot = new();
    readonly IConcurrentClientRepository _clientRepository;
    readonly IReadOnlyList<IViewRemovingReactor> _viewRemovingReactors;
    readonly IConcurrentDwgDocumentAttacher _openDwgExecutor;


    public ConcurrentViewDocumentOpennessWatcher(
        IConcurrentClientRepository clientRepository,
        IReadOnlyList<IViewRemovingReactor> viewRemovingReactors,
        IConcurrentDwgDocumentAttacher openDwgExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(openDwgExecutor);
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(viewRemovingReactors);

        _clientRepository = clientRepository;
        _viewRemovingReactors = viewRemovingReactors;
        _openDwgExecutor = openDwgExecutor;

        IReadOnlyList<IDataCacheEntry<IProductData>> productsData = _clientRepository.GetProductsData().Products;

        foreach (IDataCacheEntry<IProductData> product in productsData)
            _productViews.TryAdd(product.Id, GetViewIdsOfProduct(product));
    }


    Task IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        IReadOnlyList<IDataCacheEntry<IProductData>> productsData = _clientRepository.GetProductsData().Products;

        lock (_syncRoot)
        {
            foreach (EventMessage<TopLevelDataCacheChangedEventArgs> message in pack)
            {
                InstanceId productInstanceId = message.EventArgs.InstanceId;
                // If the product is missing from the current list, or its data comes back null,
                // the message is skipped and its stored views stay as they were.
                IProductData? productData = productsData.FirstOrDefault(item => item.Id.Equals(productInstanceId))?.GetData();

                if (productData == null)
                    continue;

                HashSet<ViewId> viewIds = _productViews.GetOrAdd(productInstanceId, _ => new HashSet<ViewId>());

                Guard.ThrowIf.Variable.IsNull(viewIds);

                List<ViewId> addedViewIds = new List<ViewId>();
                // Starts as a copy of the old set. Each view that is still present is removed from
                // it, so only vanished views remain. Example: stored {A,B} and current {B,C} give
                // added [C], deleted {A}, and a stored set of {B,C}.
                HashSet<ViewId> deletedViewIds = viewIds.ToHashSet();

                foreach (IDataCacheEntry<IViewData> item in productData.Views)
                {
                    InstanceId viewInstanceId = item.Id;
                    ViewId viewId = new(in viewInstanceId);
                    if (viewIds.Add(viewId))
                        addedViewIds.Add(viewId);

                    deletedViewIds.Remove(viewId);
                }

                // Called even when nothing was added. Stored views are trimmed before the removing
                // reactors run.
                _openDwgExecutor.AttachOpenedDwgs(addedViewIds);
                viewIds.ExceptWith(deletedViewIds);

                CloseDocuments(deletedViewIds);
            }
        }

        return Task.CompletedTask;
    }


    Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        // The keys are snapshotted before the lock. Whatever survives the removal of every current
        // product id is a product that has disappeared.
        HashSet<InstanceId> deletedProductIds = _productViews.Keys.ToHashSet();

        lock (_syncRoot)
        {
            foreach (IDataCacheEntry<IProductData> productDataCacheEntry in _clientRepository.GetProductsData().Products)
            {
                deletedProductIds.Remove(productDataCacheEntry.Id);
                // TryAdd leaves existing entries alone, so only new products get a set here.
                // Existing products are refreshed by the product handler.
                _productViews.TryAdd(productDataCacheEntry.Id, GetViewIdsOfProduct(productDataCacheEntry));
            }

            foreach (InstanceId deletedProductId in deletedProductIds)
            {
                if (_productViews.TryRemove(deletedProductId, out HashSet<ViewId>? viewIds))
                    CloseDocuments(viewIds);
            }
        }

        return Task.CompletedTask;
    }


    /// <summary>
    /// Every reactor receives the same collection, in list order.
    /// </summary>
    void CloseDocuments(IReadOnlyCollection<ViewId> instanceIds)
    {
        foreach (IViewRemovingReactor item in _viewRemovingReactors)
            item.DocumentsRemoving(instanceIds);
    }

    static HashSet<ViewId> GetViewIdsOfProduct(IDataCacheEntry<IProductData> productDataCacheEntry)
    {
        // An entry with no data yields an empty set, so the next product event for it reports all
        // of its views as added.
        return productDataCacheEntry.TryGetData(out IProductData? data)
            ? data.Views.Select(v => { InstanceId id = v.Id; return new ViewId(in id); }).ToHashSet()
            : new HashSet<ViewId>();
    }
}
