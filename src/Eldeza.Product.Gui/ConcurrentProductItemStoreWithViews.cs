/*
 * Maintains the product tree items shown in the product GUI, adding under each product item a
 * folder of views next to the family and product-instance content handled by the base store. Each
 * product item is built from a product descriptor cache entry and paired with a product data cache
 * entry for the same id; its invalidator callback re-synchronises name, families, the instance
 * folder and the view folder from whatever data is loaded at that moment. View items are created
 * lazily through the base item registry and refreshed individually when view data changes. Folders
 * are attached to a product only while they contain children and are removed again once they
 * become empty.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.CollectionsObjectPools;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// Registered with the container per request under the project lifetime tag, so each project
    /// scope gets its own store.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductItemStoreWithViews :
        ConcurrentProductItemStoreBase,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, AnyLevelDataCacheChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>,
        IConcurrentProductItemStoreWithViews
    {
        /// <summary>
        /// Source of each product's data (including its views); entries are obtained by the same id
        /// as the descriptor entry.
        /// </summary>
        private readonly IConcurrentDataCacheWithCreation<IProductData> _productDataCache;
        private readonly IConcurrentViewIconProvider _viewIconProvider;
        /// <summary>
        /// Category handed to the icon provider whenever a view icon is resolved.
        /// </summary>
        private readonly CategoryName _viewsCategory;
        /// <summary>
        /// Sorts children of view folders only; product-level children use the base ItemComparer
        /// configured in the constructor.
        /// </summary>
        private readonly ProductStructureItemComparer _viewFolderItemComparer = new ProductStructureItemComparer();

        public ConcurrentProductItemStoreWithViews(IConcurrentDataCacheWithCreation<IProductGuiDescriptor> productDescriptorDataCache,
            IConcurrentDataCacheWithCreation<IProductData> productDataCache, IConcurrentViewIconProvider viewIconProvider,
            CategoryName viewsCategory) : base(productDescriptorDataCache)
        {
            Guard.ThrowIf.Argument.IsNull(productDescriptorDataCache);
            Guard.ThrowIf.Argument.IsNull(productDataCache);
            Guard.ThrowIf.Argument.IsNull(viewIconProvider);
            Guard.ThrowIf.Argument.IsNull(viewsCategory);

            _productDataCache = productDataCache;
            _viewIconProvider = viewIconProvider;
            _viewsCategory = viewsCategory;

            // Product-level children are ordered by folder first (ascending, single strategy with
            // priority 0), so folders group together.
            ItemComparer.UpdateStrategies(_ => new[] {new ProductStructureItemByFolderComparer {Priority = 0, Ascending = true}});
            // Inside a view folder, views are ordered by name ascending.
            _viewFolderItemComparer.UpdateStrategies(_ => new[] {new ProductStructureItemByNameComparer {Priority = 0, Ascending = true}});
        }
        
        protected override StructureItemWithInvalidator CreateProductItem(IDataCacheEntry<IProductGuiDescriptor> productEntry)
        {
            Guard.ThrowIf.Argument.IsNull(productEntry);

            // Getting or adding the product data entry here lets the invalidator below read views
            // even before any product data has been loaded.
            var productDataEntry = _productDataCache.GetOrAddDataCacheEntry(productEntry.Id);
            // Until the descriptor is loaded the item shows the Loading placeholder text; the
            // invalidator later replaces it.
            return new StructureItemWithInvalidator(new ProductStructureItem(productEntry.GetData()?.Name ?? Resources.Strings.Loading,
                new ProductId(productEntry.Id), ItemComparer),
                item => UpdateProductItem(productEntry, productDataEntry, item));
        }

        /// <summary>
        /// Invalidator body; each part runs only if its cache entry currently has data, so a
        /// missing descriptor still lets views sync and vice versa.
        /// </summary>
        private void UpdateProductItem(IDataCacheEntry<IProductGuiDescriptor> productEntry, IDataCacheEntry<IProductData> productDataEntry, ProductStructureItem item)
        {
            if (productEntry.TryGetData(out var descriptor))
            {
                item.Name = new FormattedText(descriptor.Name);
                item.IsInstanceOfIfcModelAggregatingProduct = false;
                // Families are synchronised here with an empty instance list; instances go into
                // their own folder in the next call.
                SynchronizeItems(item, descriptor.Families, ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>>.Empty);
                SynchronizeProductInstanceFolder(item, descriptor.TopProductInstances);
            }

            if (productDataEntry.TryGetData(out var productData))
            {
                SynchronizeViewFolder(item, productData.Views);
            }
        }

        /// <summary>
        /// Reuses the existing view folder if it is already a child, otherwise builds a detached
        /// one that is attached only if it ends up non-empty.
        /// </summary>
        private void SynchronizeViewFolder(ProductStructureItem productItem,
            IReadOnlyList<IDataCacheEntry<IViewData>> actualViews)
        {
            var productId = productItem.Id.GetProductId();
            var viewsFolder = FindItem(productItem, ProductStructureElementId.ViewFolder(productId)) ?? ProductStructureItem.CreateViewFolder(
                productId, _viewFolderItemComparer);
            SynchronizeViewItems(viewsFolder, actualViews);
            // Must run after SynchronizeViewItems, since attach/detach depends on the folder's
            // updated child count.
            ShowFolderOnlyIfNotEmpty(productItem, viewsFolder);
        }

        private void SynchronizeProductInstanceFolder(ProductStructureItem productItem,
            ConstantList<IDataCacheEntry<IProductInstanceGuiDescriptor>> actualProductInstances)
        {
            var productId = productItem.Id.GetProductId();
            var ownUsagesFolder = FindItem(productItem, ProductStructureElementId.ProductInstanceFolder(productId)) ??
                                  ProductStructureItem.CreateProductInstanceFolder(productId, ItemComparer);
            SynchronizeItems(ownUsagesFolder, ConstantList<IDataCacheEntry<IFamilyGuiDescriptor>>.Empty,
                actualProductInstances);
            ShowFolderOnlyIfNotEmpty(productItem, ownUsagesFolder);
        }

        /// <summary>
        /// Four cases: attached and empty gets removed, detached and non-empty gets added, attached
        /// and non-empty is kept, detached and empty is simply dropped.
        /// </summary>
        private static void ShowFolderOnlyIfNotEmpty(ProductStructureItem productItem,
            ProductStructureItem folder)
        {
            // Membership is checked by id through a linear scan of the product's children.
            var isContained = !(FindItem(productItem, folder.Id) is null);
            var isEmpty = folder.Items.Count == 0;
            if (isContained)
            {
                if (isEmpty)
                {
                    productItem.Remove(folder);
                }
            }
            else if (!isEmpty)
            {
                productItem.AddItem(folder);
            }
        }

        /// <summary>
        /// Computes a diff: ids in actualViews but not yet in the folder become new items, folder
        /// children whose ids are absent from actualViews are passed as stale. Example: actual
        /// views A, B, C and folder children B, D give new items A, C and stale item D.
        /// </summary>
        private void SynchronizeViewItems(ProductStructureItem viewFolder, IReadOnlyList<IDataCacheEntry<IViewData>> actualViews)
        {
            // Pooled sets are returned to their pools when the using scope ends; duplicate view
            // ids in actualViews collapse into one.
            using var viewIdsHandler = HashSetPool<InstanceId>.Instance.GetHandler(out var viewIdsToCreate);
            using var unknownItemsHandler = HashSetPool<ProductStructureItem>.Instance.GetHandler(out var unknownItems);
            viewIdsToCreate.EnsureCapacity(actualViews.Count);
            foreach (var viewEntry in actualViews)
            {
                viewIdsToCreate.Add(viewEntry.Id);
            }

            // Iterates over a read-only snapshot of the children; each matched id is removed from
            // the set, leaving only ids that still need items.
            foreach (var currentItem in viewFolder.Items.ToReadOnly())
            {
                if (!viewIdsToCreate.Remove(currentItem.Id.AsUntyped()))
                {
                    unknownItems.Add(currentItem);
                }
            }

            using var sortedViewsHandler = ListPool<ProductStructureItem>.Instance.GetHandler(out var sortedViews);
            sortedViews.EnsureCapacity(viewIdsToCreate.Count);
            // Walks actualViews again rather than the set so new items keep the order of the
            // source list.
            foreach (var viewEntry in actualViews)
            {
                if (viewIdsToCreate.Contains(viewEntry.Id))
                {
                    sortedViews.Add(GetOrCreate(viewEntry));
                }
            }
            // The folder receives only the newly needed items plus the stale ones; items already
            // present are left untouched.
            viewFolder.UpdateItems(sortedViews, unknownItems);
        }

        /// <summary>
        /// Looks up or registers the view item in the base store keyed by the view's cache id,
        /// deferring construction to CreateNewItem.
        /// </summary>
        private ProductStructureItem GetOrCreate(IDataCacheEntry<IViewData> viewEntry)
        {
            return GetOrAddItem(viewEntry.Id, () => CreateNewItem(viewEntry, ItemComparer));
        }

        /// <summary>
        /// Without loaded view data the item gets the Loading name and no icon; the invalidator
        /// fills both in once data arrives.
        /// </summary>
        private StructureItemWithInvalidator CreateNewItem(IDataCacheEntry<IViewData> entry, IComparer<ProductStructureItem> comparer)
        {
            var viewData = entry.GetData();
            return new StructureItemWithInvalidator(new ProductStructureItem(
                    viewData?.Path.ViewName ?? Resources.Strings.Loading, new ViewId(entry.Id), comparer)
                {
                    Icon = viewData is null ? null : _viewIconProvider.GetIcon(viewData, _viewsCategory)
                },
                item => UpdateViewItem(entry, item));
        }

        /// <summary>
        /// If the view data is not available the item keeps its previous name and icon.
        /// </summary>
        private void UpdateViewItem(IDataCacheEntry<IViewData> viewEntry, ProductStructureItem item)
        {
            if (!viewEntry.TryGetData(out var viewData))
            {
                return;
            }

            item.Name = new FormattedText(viewData.Path.ViewName);
            item.Icon = _viewIconProvider.GetIcon(viewData, _viewsCategory);
        }

        /// <summary>
        /// Returns the first direct child with the given id, or null; it does not search deeper
        /// levels.
        /// </summary>
        private static ProductStructureItem? FindItem(ProductStructureItem parentItem, ProductStructureElementId id)
        {
            foreach (var item in parentItem.Items)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// View cache changes of any level invalidate the matching items; work is done
        /// synchronously, so a completed task is returned.
        /// </summary>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, AnyLevelDataCacheChangedEventArgs,
            IPublicationOnPause200MsInEventStormingStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
            EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            this.InvalidateItems(pack);
            return Task.CompletedTask;
        }
    }
}
