/*
 * Keeps the product part of a repository item's tree in step with project data and with two data
 * caches. Full updates and changed-only updates both run inside a change session. Each one places
 * every product as a ProductItem, either under a category hierarchy or under a
 * DocumentationProjectItem, and records where it went in a ProductPack so that a later erase can
 * undo it. Documentation project products become DocumentationProjectItem nodes of their own. They
 * are synchronised before ordinary products, because a product of a documentation set finds its
 * project item by model id. Cache-change event packs rename tracked items, refresh or clear their
 * views, and run an incremental filter over the nodes they touched.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Both subscriber interfaces receive batched cache-change packs. Each OnRaise implementation does
/// all its work synchronously and returns an already completed task.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductItemManager : IConcurrentProductItemManager,
    IConcurrentEventSubscriber<
        IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,

    IConcurrentEventSubscriber<
        IDataCacheEntry<DeprecatedProductData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Records where an item was placed: the hierarchy used when it was inserted, and the project
    /// item it was added to. ProjectItem is null when the item sits in the category tree. Erasing
    /// reads this pack to choose between removing the item from its project item and erasing it
    /// from the hierarchy.
    /// </summary>
    private readonly record struct ProductPack(
        ProductItem ProductItem, CategoryHierarchy CategoryHierarchy, DocumentationProjectItem? ProjectItem);

    private readonly IConcurrentViewItemManager _viewItemManager;
    private readonly IConcurrentTreeItemExpander _treeItemExpander;
    private readonly IConcurrentProjectExplorerHierarchyTreeItemFactory _categoryItemFactory;
    private readonly IProductItemBuilder _productItemBuilder;
    private readonly IConcurrentDataCache<IProductData> _productDataCache;
    private readonly IConcurrentDataCache<DeprecatedProductData> _deprecatedProductDataCache;
    private readonly IFilterProvider _filterProvider;
    private readonly IConcurrentProjectTreeChangeSessionStarter _changeSessionStarter;
    private readonly IConcurrentDataCacheWithCreation<DocumentationSetData> _documentationSetDataCache;
    private readonly IConcurrentDataCacheWithCreation<ProductConstructionData> _productConstructionDataCache;
    private readonly IConcurrentDataCacheWithCreation<ProductConstructionMappingsData> _productConstructionMappingsDataCache;
    /// <summary>
    /// Holds only items that were actually inserted. A product whose top-level category is hidden
    /// never gets an entry, because the insert is refused before the pack is stored.
    /// </summary>
    private readonly Dictionary<ProductId, ProductPack> _productPackById = [];
    /// <summary>
    /// Keyed by the ModelId part of a product id, so there is one project item per model.
    /// </summary>
    private readonly Dictionary<ModelId, DocumentationProjectItem> _projectItemByModelId = [];

    // ----------- Constructor -----------

    public ConcurrentProductItemManager(
        IConcurrentViewItemManager viewItemManager,
        IConcurrentTreeItemExpander treeItemExpander,
        IConcurrentProjectExplorerHierarchyTreeItemFactory categoryItemFactory,
        IProductItemBuilder productItemBuilder,
        IConcurrentDataCache<IProductData> productDataCache,
        IConcurrentDataCache<DeprecatedProductData> deprecatedProductDataCache,
        IFilterProvider filterProvider,
        IConcurrentProjectTreeChangeSessionStarter changeSessionStarter,
        IConcurrentDataCacheWithCreation<DocumentationSetData> documentationSetDataCache,
        IConcurrentDataCacheWithCreation<ProductConstructionData> productConstructionDataCache,
        IConcurrentDataCacheWithCreation<ProductConstructionMappingsData> productConstructionMappingsDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(viewItemManager);
        Guard.ThrowIf.Argument.IsNull(treeItemExpander);
        Guard.ThrowIf.Argument.IsNull(categoryItemFactory);
        Guard.ThrowIf.Argument.IsNull(productItemBuilder);
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        Guard.ThrowIf.Argument.IsNull(deprecatedProductDataCache);
        Guard.ThrowIf.Argument.IsNull(filterProvider);
        Guard.ThrowIf.Argument.IsNull(changeSessionStarter);
        Guard.ThrowIf.Argument.IsNull(documentationSetDataCache);
        Guard.ThrowIf.Argument.IsNull(productConstructionDataCache);
        Guard.ThrowIf.Argument.IsNull(productConstructionMappingsDataCache);

        _viewItemManager = viewItemManager;
        _treeItemExpander = treeItemExpander;
        _categoryItemFactory = categoryItemFactory;
        _productItemBuilder = productItemBuilder;
        _productDataCache = productDataCache;
        _deprecatedProductDataCache = deprecatedProductDataCache;
        _filterProvider = filterProvider;
        _changeSessionStarter = changeSessionStarter;
        _documentationSetDataCache = documentationSetDataCache;
        _productConstructionDataCache = productConstructionDataCache;
        _productConstructionMappingsDataCache = productConstructionMappingsDataCache;

        // Every change reported by the view item manager triggers a filter pass over just the
        // changed items, not the whole tree.
        _viewItemManager.ViewItemsChanged += OnViewItemsChanged;
    }

    // ----------- Event handlers -----------

    private void OnViewItemsChanged(object? sender, ViewItemsChangedEventArgs e)
    {
        _filterProvider.InvokeFilterIncrementally(e.ChangedItems);
    }

    /// <summary>
    /// Deprecated data has no documentation project names to refresh, so this handler starts with
    /// an empty node list.
    /// </summary>
    Task IConcurrentEventSubscriber<
        IDataCacheEntry<DeprecatedProductData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        OnDataCacheChanged(pack, UpdateProductItemByDeprecatedProductDataCache, []);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Project item names are refreshed first, into the same list that OnDataCacheChanged fills. A
    /// single incremental filter call then covers both project items and product items.
    /// </summary>
    Task IConcurrentEventSubscriber<
        IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        List<FilteringTreeViewItemNode> changedNodes = [];

        UpdateDocumentationProjectItemNames(pack, changedNodes);
        OnDataCacheChanged(pack, UpdateProductItemByProductDataCache, changedNodes);

        return Task.CompletedTask;
    }

    // ----------- Products updating -----------

    public void UpdateProductsFor(
        RepositoryItem targetRepositoryItem,
        IProjectData newProjectData, DeprecatedProductsData newDeprecatedProductsData)
    {
        Guard.ThrowIf.Argument.IsNull(targetRepositoryItem);
        Guard.ThrowIf.Argument.IsNull(newProjectData);
        Guard.ThrowIf.Argument.IsNull(newDeprecatedProductsData);

        using IDisposable _ = _changeSessionStarter.BeginChangeSession();

        // Taken once and reused, because both the documentation pass and the product loop below
        // walk it.
        var products = newProjectData.Products.ToReadOnly();

        // This must run before products are placed. FindDocumentationProjectItem looks in
        // _projectItemByModelId, so a newly added project item has to exist before its
        // documentation-set products can be put under it.
        UpdateDocumentationProjectItems(targetRepositoryItem, products);

        // Every tracked id starts as a removal candidate. Ids that are added or updated are struck
        // off. What is left are products that have disappeared, or that could not be placed again,
        // for example because they moved to a hidden category.
        HashSet<ProductId> productIdsToRemove = new(_productPackById.Keys);

        foreach (IDataCacheEntry<IProductData> product in products)
        {
            // Documentation projects are shown as DocumentationProjectItem nodes, not as
            // ProductItems, so they are skipped here and stay removal candidates.
            if (!IsDocumentationProject(product) && TryAddOrUpdateProductItem(targetRepositoryItem, product))
            {
                productIdsToRemove.Remove(new(product.Id));
            }
        }

        foreach (ProductId productId in newDeprecatedProductsData.DeprecatedProductIds)
        {
            // A deprecated id with no entry in the deprecated cache is not struck off, so any item
            // it still has is removed below.
            if (_deprecatedProductDataCache.TryGetCacheEntry(productId.AsUntyped(), out var deprecatedProduct) &&
                TryAddOrUpdateProductItem(targetRepositoryItem, deprecatedProduct))
            {
                productIdsToRemove.Remove(new(deprecatedProduct.Id));
            }
        }

        RemoveProductItems(targetRepositoryItem, productIdsToRemove);

        // A full filter pass is run because any part of the subtree may have changed.
        _filterProvider.InvokeFilter();
    }

    public void UpdateChangedProductsFor(
        RepositoryItem targetRepositoryItem,
        IProjectData newProjectData, DeprecatedProductsData newDeprecatedProductsData,
        IReadOnlySet<ProductId> changedProductIds)
    {
        Guard.ThrowIf.Argument.IsNull(targetRepositoryItem);
        Guard.ThrowIf.Argument.IsNull(newProjectData);
        Guard.ThrowIf.Argument.IsNull(newDeprecatedProductsData);
        Guard.ThrowIf.Argument.IsNull(changedProductIds);

        List<IDataCacheEntry<IProductData>> changedProducts = [];

        // Only products listed in changedProductIds are kept. A changed id that is not among
        // Products can only be re-added through the deprecated loop below; otherwise it is
        // removed.
        foreach (IDataCacheEntry<IProductData> product in newProjectData.Products.ToReadOnly())
        {
            if (changedProductIds.Contains(new(product.Id)))
            {
                changedProducts.Add(product);
            }
        }

        // Вызывающий код гарантирует, что changedProductIds содержит актуальную информацию

        if (TouchesDocumentationProjects(changedProductIds, changedProducts))
        {
            // A documentation project that is added, renamed or dropped can change where
            // documentation-set products belong. The whole product set is therefore synchronised
            // instead, and that call opens its own change session.
            UpdateProductsFor(targetRepositoryItem, newProjectData, newDeprecatedProductsData);

            return;
        }

        using IDisposable _ = _changeSessionStarter.BeginChangeSession();

        // Only changed ids that currently have an item are removal candidates. Untracked ids have
        // nothing to erase.
        HashSet<ProductId> productIdsToRemove = new(changedProductIds.Where(_productPackById.ContainsKey));
        List<FilteringTreeViewItemNode> changedNodes = [];

        foreach (IDataCacheEntry<IProductData> product in changedProducts)
        {
            if (TryAddOrUpdateProductItem(targetRepositoryItem, product))
            {
                var productId = new ProductId(product.Id);

                productIdsToRemove.Remove(productId); // Здесь productId может быть только "обычным"
                // The pack exists at this point. A true result comes only from the
                // unchanged-position update path, which keeps the pack, or from
                // TryInsertProductItemToRepositoryItem, which stores it.
                AddProductItemAndViews(changedNodes, _productPackById[productId].ProductItem);
            }
        }

        foreach (ProductId deprecatedProductId in newDeprecatedProductsData.DeprecatedProductIds)
        {
            // The deprecated entry is looked up only for ids that are both deprecated and listed
            // as changed.
            if (changedProductIds.Contains(deprecatedProductId) &&
                _deprecatedProductDataCache.TryGetCacheEntry(deprecatedProductId.AsUntyped(), out var deprecatedProduct) &&
                TryAddOrUpdateProductItem(targetRepositoryItem, deprecatedProduct))
            {
                productIdsToRemove.Remove(deprecatedProductId);
                AddProductItemAndViews(changedNodes, _productPackById[deprecatedProductId].ProductItem);
            }
        }

        RemoveProductItems(targetRepositoryItem, productIdsToRemove);

        // Removed items are not in changedNodes. Only the items that were added or updated,
        // together with their views, are filtered again.
        _filterProvider.InvokeFilterIncrementally(changedNodes);
    }

    /// <summary>
    /// Returns true when a changed product is a documentation project now, or was one before.
    /// Example: a project item exists for model M; a changed id with model M is no longer
    /// categorised as a documentation project; the second clause still matches M and forces the
    /// full update that removes the item.
    /// </summary>
    private bool TouchesDocumentationProjects(
        IReadOnlySet<ProductId> changedProductIds, List<IDataCacheEntry<IProductData>> changedProducts)
    {
        return changedProducts.Any(IsDocumentationProject) ||
                changedProductIds.Any(productId => _projectItemByModelId.ContainsKey(productId.ModelId));
    }

    /// <summary>
    /// Views are filtered along with their product item, so both go into the list.
    /// </summary>
    private static void AddProductItemAndViews(List<FilteringTreeViewItemNode> changedNodes, ProductItem productItem)
    {
        changedNodes.Add(productItem);
        changedNodes.AddRange(productItem.Views);
    }

    /// <summary>
    /// Renames the project items that still exist, adds the new ones, and erases those whose model
    /// no longer appears among the documentation project products.
    /// </summary>
    private void UpdateDocumentationProjectItems(
        RepositoryItem repositoryItem,
        ReadOnlyList<IDataCacheEntry<IProductData>> products)
    {
        HashSet<ModelId> modelIdsToRemove = new(_projectItemByModelId.Keys);
        ProductId productId;

        foreach (IDataCacheEntry<IProductData> product in products)
        {
            if (IsDocumentationProject(product))
            {
                // Striking off by ModelId alone means that any product id with the same model
                // keeps that project item alive.
                modelIdsToRemove.Remove((productId = new(product.Id)).ModelId);

                if (_projectItemByModelId.TryGetValue(productId.ModelId, out DocumentationProjectItem? projectItem))
                {
                    projectItem.UpdateName(product.GetProductName());
                }
                else
                {
                    AddDocumentationProjectItem(
                        repositoryItem, new(product.GetProductName(), productId));
                }
            }
        }

        foreach (ModelId modelId in modelIdsToRemove)
        {
            if (_projectItemByModelId.Remove(modelId, out DocumentationProjectItem? projectItem))
            {
                // removeTopCategoryIfEmpty is false, so the documentation sets category stays in
                // the tree even after its last project item is erased.
                CategoryHierarchyTreeOperations.Erase(
                    repositoryItem, CategoryHierarchies.DocumentationSetsHierarchy, projectItem,
                    removeTopCategoryIfEmpty: false);
            }
        }
    }

    /// <summary>
    /// The expander is set up before the item enters the tree. Dictionary.Add would throw on a
    /// duplicate ModelId; the only caller reaches this point after TryGetValue has found no entry.
    /// </summary>
    private void AddDocumentationProjectItem(RepositoryItem repositoryItem, DocumentationProjectItem projectItem)
    {
        _treeItemExpander.SetupTreeItem(projectItem);
        CategoryHierarchyTreeOperations.Insert(
            repositoryItem, CategoryHierarchies.DocumentationSetsHierarchy, projectItem, _categoryItemFactory);
        _projectItemByModelId.Add(projectItem.Id.ModelId, projectItem);
    }

    private static bool IsDocumentationProject(IDataCacheEntry<IProductData> product)
    {
        return product.GetCategoryHierarchy().HasCategory(BuiltInCategories.DocumentationProjects);
    }

    /// <summary>
    /// Products whose old and new hierarchies map to different item comparers cannot be moved in
    /// place. In that case the update path removes the item entirely, and
    /// TryAddProductItemToRepositoryItem builds a fresh one.
    /// </summary>
    private static bool HasSameItemsComparer(CategoryHierarchy left, CategoryHierarchy right)
    {
        return CategoryHierarchies.GetItemsComparerForProduct(left) ==
            CategoryHierarchies.GetItemsComparerForProduct(right);
    }

    private void RemoveProductItems(
        RepositoryItem repositoryItem, ReadOnlySet<ProductId> productIdsToRemove)
    {
        foreach (ProductId productId in productIdsToRemove)
        {
            RemoveProductItem(repositoryItem, productId);
        }
    }

    /// <summary>
    /// Views are cleared only when an item was actually erased.
    /// </summary>
    private void RemoveProductItem(RepositoryItem repositoryItem, ProductId productId)
    {
        if (TryEraseProductItemFromRepositoryItem(repositoryItem, productId, out ProductItem? productItem))
        {
            _viewItemManager.ClearViewsFor(productItem);
        }
    }

    /// <summary>
    /// Deprecated products carry no product data for views, so once the item is added or updated
    /// its views are cleared. "added" is also true for a successful update.
    /// </summary>
    private bool TryAddOrUpdateProductItem(
        RepositoryItem repositoryItem, IDataCacheEntry<DeprecatedProductData> deprecatedProduct)
    {
        bool added = TryUpdateProductItemInRepositoryItem(repositoryItem, deprecatedProduct) ||
            TryAddProductItemToRepositoryItem(repositoryItem, deprecatedProduct);

        if (added)
        {
            ProductItem productItem = _productPackById[new(deprecatedProduct.Id)].ProductItem;
            _viewItemManager.ClearViewsFor(productItem);
        }

        return added;
    }

    private bool TryAddOrUpdateProductItem(
        RepositoryItem repositoryItem, IDataCacheEntry<IProductData> product)
    {
        // An update that returns false always leaves the id untracked, so the add path that
        // follows builds a new item and does not hit its own ContainsKey guard.
        bool added = TryUpdateProductItemInRepositoryItem(repositoryItem, product) ||
            TryAddProductItemToRepositoryItem(repositoryItem, product);

        // Views are refreshed only when the cache entry currently holds data. Otherwise the
        // existing views are left as they are.
        if (added && product.TryGetData(out IProductData? newProduct))
        {
            ProductItem productItem = _productPackById[new(product.Id)].ProductItem;
            _viewItemManager.UpdateViewsFor(productItem, newProduct);
        }

        return added;
    }

    private bool TryUpdateProductItemInRepositoryItem(
        RepositoryItem repositoryItem, IDataCacheEntry<IProductData> productCacheEntry)
    {
        CategoryHierarchy categoryHierarchy = productCacheEntry.GetCategoryHierarchy();

        return TryUpdateProductItemInRepositoryItem(
            repositoryItem,
            productId: new(productCacheEntry.Id),
            currentProductName: productCacheEntry.GetProductName(),
            currentCategoryHierarchy: categoryHierarchy,
            currentProjectItem: FindDocumentationProjectItem(productCacheEntry.Id, categoryHierarchy));
    }

    private bool TryUpdateProductItemInRepositoryItem(
        RepositoryItem repositoryItem, IDataCacheEntry<DeprecatedProductData> deprecatedProductData)
    {
        // If the entry has no data, the item gets an empty name.
        string productName = deprecatedProductData.GetData()?.Name ?? string.Empty;

        // Deprecated products always use the default deprecated hierarchy and are never placed
        // under a project item.
        return TryUpdateProductItemInRepositoryItem(
            repositoryItem,
            productId: new(deprecatedProductData.Id),
            currentProductName: productName,
            currentCategoryHierarchy: CategoryHierarchies.DefaultDeprecatedProductHierarchy,
            currentProjectItem: null);
    }

    private bool TryUpdateProductItemInRepositoryItem(
        RepositoryItem repositoryItem,
        ProductId productId,
        string currentProductName,
        CategoryHierarchy currentCategoryHierarchy,
        DocumentationProjectItem? currentProjectItem)
    {
        // An untracked id returns false, so the caller falls through to the add path.
        if (!_productPackById.TryGetValue(productId, out ProductPack pack))
        {
            return false;
        }
        
        if (!HasSameItemsComparer(pack.CategoryHierarchy, currentCategoryHierarchy))
        {
            // RemoveProductItem drops the pack and clears the views. The caller's add path then
            // builds a new item with the new hierarchy.
            RemoveProductItem(repositoryItem, productId);
            return false;
        }

        ProductItem productItem = pack.ProductItem;

        // The name and construction data are refreshed even when the item stays where it is.
        productItem.UpdateName(currentProductName);
        UpdateFromConstructionCaches(productItem, currentCategoryHierarchy);

        if (pack.CategoryHierarchy.Equals(currentCategoryHierarchy) && pack.ProjectItem == currentProjectItem)
        {
            // Ничего не поменялось даже в продукте, ProductRelatedViews обновятся отдельно
            
            return true;
        }

        // The erase has already dropped the pack from the dictionary, even if it fails. A false
        // result here therefore still lets the caller add a fresh item.
        if (!TryEraseProductItemFromRepositoryItem(repositoryItem, productId, out _))
        {
            return false;
        }

        // The category is changed only after the erase, because the erase must find the item under
        // the hierarchy stored in the old pack.
        productItem.UpdateCategory(currentCategoryHierarchy);

        // If the new hierarchy is hidden, the insert is refused and the item stays out of the
        // tree. The fresh item that the caller's add path then builds is refused for the same
        // reason, so the product ends up with no item.
        return TryInsertProductItemToRepositoryItem(
            repositoryItem, productItem, currentCategoryHierarchy, currentProjectItem);
    }

    private bool TryEraseProductItemFromRepositoryItem(
        RepositoryItem repositoryItem,
        ProductId erasedProductId, [NotNullWhen(true)] out ProductItem? erasedProductItem)
    {
        erasedProductItem = null;

        // The pack is removed before the tree is touched, so the id is untracked from here on
        // whether or not the erase below succeeds.
        if (!_productPackById.Remove(erasedProductId, out ProductPack pack))
        {
            return false;
        }

        if (pack.ProjectItem != null)
        {
            // Removal from a project item is not checked, so this branch always counts as erased.
            pack.ProjectItem.Remove(pack.ProductItem);
        }
        else if (!CategoryHierarchyTreeOperations.Erase(
            repositoryItem, pack.CategoryHierarchy, pack.ProductItem, removeTopCategoryIfEmpty: false))
        {
            return false;
        }

        erasedProductItem = pack.ProductItem;

        return true;
    }

    private bool TryInsertProductItemToRepositoryItem(
        RepositoryItem repositoryItem,
        ProductItem productItem, CategoryHierarchy path, DocumentationProjectItem? projectItem)
    {
        // Nothing is set up or stored for a refused hierarchy, so the item has no pack and no
        // place in the tree.
        if (!IsCategoryHierarchyAvailable(path))
        {
            return false;
        }
        
        _treeItemExpander.SetupTreeItem(productItem);
        
        if (projectItem == null)
        {
            CategoryHierarchyTreeOperations.Insert(repositoryItem, path, productItem, _categoryItemFactory);
        }
        else
        {
            projectItem.AddItem(productItem);
        }
        
        // The indexer overwrites any pack stored under the same id instead of throwing.
        _productPackById[productItem.Id] = new(productItem, path, projectItem);

        return true;
    }
    
    private static bool IsCategoryHierarchyAvailable(CategoryHierarchy path)
    {
        // Only the top level is compared. A hierarchy that has the hidden category lower down is
        // still available.
        return !path.TopLevel().Equals(BuiltInCategories.Hidden);
    }

    private bool TryAddProductItemToRepositoryItem(
        RepositoryItem repositoryItem, IDataCacheEntry<IProductData> productCacheEntry)
    {
        var productId = new ProductId(productCacheEntry.Id);

        if (_productPackById.ContainsKey(productId))
        {
            return false;
        }

        CategoryHierarchy categoryHierarchy = productCacheEntry.GetCategoryHierarchy();
        // Construction data is filled in before the insert, so the item is complete when it enters
        // the tree.
        ProductItem productItem = _productItemBuilder.Build(productCacheEntry);

        UpdateFromConstructionCaches(productItem, categoryHierarchy);

        return TryInsertProductItemToRepositoryItem(
            repositoryItem, productItem, categoryHierarchy,
            FindDocumentationProjectItem(productCacheEntry.Id, categoryHierarchy));
    }

    private bool TryAddProductItemToRepositoryItem(
        RepositoryItem repositoryItem, IDataCacheEntry<DeprecatedProductData> deprecatedProductDataCacheEntry)
    {
        var productId = new ProductId(deprecatedProductDataCacheEntry.Id);

        if (_productPackById.ContainsKey(productId))
        {
            return false;
        }

        ProductItem productItem = _productItemBuilder.Build(deprecatedProductDataCacheEntry);

        return TryInsertProductItemToRepositoryItem(
            repositoryItem, productItem, CategoryHierarchies.DefaultDeprecatedProductHierarchy, projectItem: null);
    }

    // ----------- Data caches changing -----------

    private void OnDataCacheChanged(
        EventPack<TopLevelDataCacheChangedEventArgs> pack,
        Action<ProductItem> updateProductItem, List<FilteringTreeViewItemNode> changedNodes)
    {
        // Messages for ids without a tracked item are skipped. The filter still runs, even when no
        // node was collected.
        foreach (var message in pack.ToReadOnly())
        {
            var productId = new ProductId(message.EventArgs.InstanceId);

            if (_productPackById.TryGetValue(productId, out var productPack))
            {
                updateProductItem(productPack.ProductItem);
                AddProductItemAndViews(changedNodes, productPack.ProductItem);
            }
        }

        _filterProvider.InvokeFilterIncrementally(changedNodes);
    }

    private void UpdateDocumentationProjectItemNames(
        EventPack<TopLevelDataCacheChangedEventArgs> pack, List<FilteringTreeViewItemNode> changedNodes)
    {
        foreach (var message in pack.ToReadOnly())
        {
            var productId = new ProductId(message.EventArgs.InstanceId);

            // A name is refreshed only when the model has a project item and the product cache
            // currently holds data for that id.
            if (_projectItemByModelId.TryGetValue(productId.ModelId, out var projectItem) &&
                _productDataCache.TryGetCachedData(productId.AsUntyped(), out var productData))
            {
                projectItem.UpdateName(productData.ProductName.Name);
                changedNodes.Add(projectItem);   
            }
        }
    }

    private void UpdateProductItemByProductDataCache(ProductItem productItem)
    {
        // If the cache holds no data, the item keeps its name and views unchanged.
        if (!_productDataCache.TryGetCachedData(productItem.Id.AsUntyped(), out var productData))
        {
            return;
        }

        productItem.UpdateName(productData.ProductName.Name);
        _viewItemManager.UpdateViewsFor(productItem, productData);
    }

    private void UpdateProductItemByDeprecatedProductDataCache(ProductItem productItem)
    {
        if (!_deprecatedProductDataCache.TryGetCachedData(productItem.Id.AsUntyped(), out var deprecatedProductData))
        {
            return;
        }

        productItem.UpdateName(deprecatedProductData.Name);
        // Deprecated products have no product data, so their views are cleared instead of updated.
        _viewItemManager.ClearViewsFor(productItem);
    }

    // ----------- DocumentationProjectItem extensions -----------

    private DocumentationProjectItem? FindDocumentationProjectItem(
        InstanceId productId, CategoryHierarchy categoryHierarchy)
    {
        // Products outside a documentation set are placed in the category tree, which is what a
        // null result means.
        if (!CategoryHierarchies.IsDocumentationSet(categoryHierarchy))
        {
            return null;
        }

        // The cache entry is fetched or added. While it has no data, the product falls back to the
        // category tree, and a later update can move it under its project item.
        if (!_documentationSetDataCache.GetOrAddDataCacheEntry(productId).TryGetData(
            out DocumentationSetData? documentationSet))
        {
            return null;
        }

        // Returns null when the project model has no project item yet.
        return _projectItemByModelId.GetValueOrDefault(documentationSet.ProjectModelId);
    }

    // ----------- From Constructions -----------

    private void UpdateFromConstructionCaches(
        ProductItem productItem, CategoryHierarchy categoryHierarchy)
    {
        // Construction data is set only for products whose top level is Constructions. For every
        // other product it is set to null, which clears any earlier value.
        productItem.UpdateConstructionData(TryGetConstructionData(
            productItem.Id, categoryHierarchy, out var constructionData) ? constructionData : null);

        // The root-construction flag is worked out again on every update, so a product that leaves
        // Components has it reset to false.
        productItem.UpdateHasRootConstruction(HasRootConstruction(productItem.Id, categoryHierarchy));
    }

    private bool TryGetConstructionData(
        ProductId productId, CategoryHierarchy categoryHierarchy,
        [NotNullWhen(true)] out ProductConstructionData? constructionData)
    {
        if (!categoryHierarchy.TopLevel().Equals(BuiltInCategories.Constructions))
        {
            constructionData = null;
            return false;
        }

        return _productConstructionDataCache.GetOrAddDataCacheEntry(productId.AsUntyped()).TryGetData(
            out constructionData);
    }

    private bool HasRootConstruction(ProductId productId, CategoryHierarchy categoryHierarchy)
    {
        if (!categoryHierarchy.TopLevel().Equals(BuiltInCategories.Components))
        {
            return false;
        }

        // The entry must hold data and report at least one root construction. For example,
        // RootConstructionsCount 0 gives false, and 2 gives true.
        return _productConstructionMappingsDataCache.GetOrAddDataCacheEntry(productId.AsUntyped()).TryGetData(
            out ProductConstructionMappingsData? constructionMappings) &&
            constructionMappings.RootConstructionsCount > 0;
    }
}
