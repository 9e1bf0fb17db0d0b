/*
 * Keeps view items in the project tree in step with product and view data: it builds them,
 * refreshes their data, moves them between categories and removes them. State lives in two maps.
 * One holds each product's set of view items. The other holds, per view id, a pack with the item,
 * the product item that owns it and the cache entry it reads from. UpdateViewsFor compares a
 * product's new view list with its previous set, and ClearViewsFor drops all of a product's views.
 * The two OnRaise handlers react to data cache changes and to projection-build state. Data changes
 * raise ViewItemsChanged at most once per batch.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// View Item manager allows to build, unify view items, remove unused view items,
/// and handle view item updates. All methods must be called from UI-thread.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewItemManager : IConcurrentViewItemManager
{
    private readonly IConcurrentViewItemBuilder _viewItemBuilder;
    private readonly IConcurrentProjectExplorerHierarchyTreeItemFactory _categoryItemFactory;
    /// <summary>
    /// Supplies the change sessions that wrap tree edits in the data cache handler and in
    /// UpdateViewsFor.
    /// </summary>
    private readonly IConcurrentProjectTreeChangeSessionStarter _changeSessionStarter;

    /// <summary>
    /// Map of the existing view items with key of ProductId.
    /// </summary>
    private readonly Dictionary<ProductId, HashSet<ViewItem>> _viewItemsByProductId = [];

    /// <summary>
    /// They key is a view identifier <see cref="ViewId"/>.
    /// The value is the view's description.
    /// </summary>
    private readonly Dictionary<ViewId, ViewPack> _viewPackByViewId = [];

    /// <summary>
    /// One shared annotation object, shown next to a view's name while its projection is being
    /// built.
    /// </summary>
    private static readonly FormattedText ProjectionBuildingInProgressAnnotation
        = new(Strings.ProjectionBuildingInProgressAnnotation);

    public ConcurrentViewItemManager(IConcurrentViewItemBuilder viewItemBuilder,
                                     IConcurrentProjectExplorerHierarchyTreeItemFactory categoryItemFactory,
                                     IConcurrentProjectTreeChangeSessionStarter changeSessionStarter)
    {
        Guard.ThrowIf.Argument.IsNull(viewItemBuilder);
        Guard.ThrowIf.Argument.IsNull(categoryItemFactory);
        Guard.ThrowIf.Argument.IsNull(changeSessionStarter);

        _viewItemBuilder = viewItemBuilder;
        _categoryItemFactory = categoryItemFactory;
        _changeSessionStarter = changeSessionStarter;
    }

    /// <inheritdoc/>
    public event EventHandler<ViewItemsChangedEventArgs>? ViewItemsChanged;

    /// <inheritdoc/>
    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // Every erase and reinsert that ApplyViewDataUpdate does for this batch happens inside
        // this one session.
        using (_changeSessionStarter.BeginChangeSession())
        {
            // Stays null unless some view's data actually changed, so a batch of unrelated cache
            // events allocates nothing and raises no event.
            List<ViewItem>? changedViewItems = null;
            foreach (var eventMessage in pack)
            {
                // The cache event's instance id is read as a view id, and events for ids that are
                // not tracked views are skipped.
                var viewId = new ViewId(eventMessage.EventArgs.InstanceId);
                if (!_viewPackByViewId.TryGetValue(viewId, out var viewPack))
                {
                    continue;
                }
                var oldViewData = viewPack.ViewItem.ViewData;
                ApplyViewDataUpdate(viewPack);
                // The check is by reference: a new data object counts as a change even if its
                // content is equal, while getting the same object back counts as no change.
                if (ReferenceEquals(oldViewData, viewPack.ViewItem.ViewData))
                {
                    continue; // No need to raise event for the item - no changes to the view data.
                }
                changedViewItems ??= [];
                changedViewItems.Add(viewPack.ViewItem);
            }
            if (changedViewItems is not null)
            {
                // Raised once after the loop and carries the changed items in the order they were
                // met in the pack.
                ViewItemsChanged?.Invoke(this, new ViewItemsChangedEventArgs(changedViewItems));
            }
            return Task.CompletedTask;
        }
    }

    /// <inheritdoc/>
    public Task OnRaise(EventPack<ViewProjectionEventArgs> pack)
    {
        // Collect distinct last updates from this bundle, since TreeView updates are rather
        // expensive at the GUI layer and there is no need to do excess updates.
        Guard.ThrowIf.Argument.IsNull(pack);
        // Later events for the same view overwrite earlier ones, so only each view's last state is
        // applied; events (A, true), (B, true), (A, false) leave A cleared and B annotated.
        Dictionary<ViewId, bool> updatesByViewId = [];
        foreach (var eventMessage in pack.ToReadOnly())
        {
            updatesByViewId[eventMessage.EventArgs.ViewId] = eventMessage.EventArgs.IsProjectionBuilding;
        }
        foreach (var (viewId, isProjectionBuilding) in updatesByViewId)
        {
            // Views that are not tracked, such as ones already cleared, are ignored.
            if (!_viewPackByViewId.TryGetValue(viewId, out var viewPack))
            {
                continue;
            }
            if (isProjectionBuilding)
            {
                viewPack.ViewItem.NameAnnotation = ProjectionBuildingInProgressAnnotation;
            }
            else
            {
                viewPack.ViewItem.NameAnnotation = FormattedText.Empty;
            }
        }
        return Task.CompletedTask;
    }

    /// <inheritdoc/>
    public void UpdateViewsFor(ProductItem targetProductItem, IProductData newProductData)
    {
        Guard.ThrowIf.Argument.IsNull(targetProductItem);
        Guard.ThrowIf.Argument.IsNull(newProductData);

        // Creating, updating and removing items share one session, so the tree sees them as a
        // single batch.
        using (_changeSessionStarter.BeginChangeSession())
        {
            var obsoleteViewItems = CreateOrUpdateViewItemsAndGetObsolete(targetProductItem, newProductData);
            RemoveObsoleteViewItems(targetProductItem, obsoleteViewItems);
        }
    }

    /// <inheritdoc/>
    public void ClearViewsFor(ProductItem targetProductItem)
    {
        Guard.ThrowIf.Argument.IsNull(targetProductItem);
        // Remove takes the product's set out of the map in one step; a product with no tracked
        // views leaves nothing to do.
        if (!_viewItemsByProductId.Remove(targetProductItem.Id, out var targetViewItems))
        {
            return;
        }
        RemoveObsoleteViewItems(targetProductItem, targetViewItems);
    }

    /// <summary>
    /// Each item's pack is dropped from the view map and the item is erased from the product's
    /// category tree; ids no longer in the map are skipped, so removing twice does nothing.
    /// </summary>
    private void RemoveObsoleteViewItems(ProductItem productItem, ReadOnlySet<ViewItem> obsoleteViewItems)
    {
        foreach (var viewItem in obsoleteViewItems)
        {
            if (!_viewPackByViewId.Remove(viewItem.Id, out var viewPack))
            {
                continue;
            }
            EraseViewItemFromProductItem(productItem, viewPack.ViewItem);
        }
    }

    /// <summary>
    /// Refills the product's set from newProductData.Views and returns the views that fell out;
    /// with an old set {V1, V2} and new views {V2, V3}, V3 is built and inserted, V2 is refreshed,
    /// and {V1} is returned as obsolete.
    /// </summary>
    private HashSet<ViewItem> CreateOrUpdateViewItemsAndGetObsolete(ProductItem targetProductItem,
                                                                    IProductData newProductData)
    {
        var targetViewItems = _viewItemsByProductId.GetOrAdd(
                targetProductItem.Id, () => new HashSet<ViewItem>(newProductData.Views.Count));
        // The copy must be taken before Clear, because the set stored in the map is emptied and
        // refilled in place.
        var obsoleteViewItems = new HashSet<ViewItem>(targetViewItems);
        targetViewItems.Clear();

        var productItemCategory = targetProductItem.Category;
        foreach (var viewCacheEntry in newProductData.Views)
        {
            var viewId = new ViewId(viewCacheEntry.Id);
            if (!_viewPackByViewId.TryGetValue(viewId, out var viewPack))
            {
                var viewItem = _viewItemBuilder.Build(viewCacheEntry, productItemCategory);
                // The pack keeps the owning product item and the cache entry, so later cache
                // events can refresh this item and move it to another category.
                _viewPackByViewId.Add(viewId, new ViewPack(viewItem, targetProductItem, viewCacheEntry));
                InsertViewItemToProductItem(targetProductItem, viewItem);
                targetViewItems.Add(viewItem);
            }
            else
            {
                // A view id that is already tracked must be owned by this same product item; the
                // invariant check compares the two by reference.
                Guard.ThrowIf.Invariant.Failed(
                        ReferenceEquals(viewPack.ProductItem, targetProductItem),
                        $"ViewPack owner ProductItem does not match {nameof(targetProductItem)} for viewId '{viewId}'.");
                ApplyViewDataUpdate(viewPack);
                targetViewItems.Add(viewPack.ViewItem);
                obsoleteViewItems.Remove(viewPack.ViewItem);
            }
        }
        return obsoleteViewItems;
    }

    private void InsertViewItemToProductItem(ProductItem productItem, ViewItem viewItem)
    {
        CategoryHierarchyTreeOperations.Insert(
                productItem, GetViewCategoryHierarchy(viewItem.ViewData), viewItem, _categoryItemFactory);
    }

    private static void EraseViewItemFromProductItem(ProductItem productItem, ViewItem viewItem)
    {
        // Needs the category path of the item's current ViewData, so callers must erase before
        // that data is replaced; the flag asks Erase to also drop a top category that ends up
        // empty.
        CategoryHierarchyTreeOperations.Erase(productItem, GetViewCategoryHierarchy(viewItem.ViewData), viewItem,
                                              removeTopCategoryIfEmpty: true);
    }

    /// <summary>
    /// Pulls the latest data from the cache entry; when the category path is unchanged the item is
    /// updated in place, otherwise it is erased under the old path, updated, and inserted under the
    /// new one.
    /// </summary>
    private void ApplyViewDataUpdate(ViewPack viewPack)
    {
        var viewItem = viewPack.ViewItem;
        var oldCategory = GetViewCategoryHierarchy(viewItem.ViewData);
        var newViewData = viewPack.DataCacheEntry.GetData();
        var newCategory = GetViewCategoryHierarchy(newViewData);
        var parentProductItem = viewPack.ProductItem;

        if (oldCategory.Equals(newCategory))
        {
            viewItem.UpdateData(newViewData, parentProductItem.Category);
            return;
        }

        EraseViewItemFromProductItem(parentProductItem, viewItem);
        viewItem.UpdateData(newViewData, parentProductItem.Category);
        InsertViewItemToProductItem(parentProductItem, viewItem);
    }

    private static CategoryHierarchy GetViewCategoryHierarchy(IViewData? viewData)
    {
        // Null view data maps to the empty hierarchy, so an item without data still has a path to
        // insert and erase under.
        return viewData?.CategoryHierarchy ?? CategoryHierarchy.Empty;
    }

    /// <summary>
    /// Per-view record stored in the view map; its fields let a cache event, given only a view id,
    /// find the item, its owner and its data source.
    /// </summary>
    private readonly record struct ViewPack(ViewItem ViewItem,
                                            ProductItem ProductItem,
                                            IDataCacheEntry<IViewData> DataCacheEntry);
}
