/*
 * Turns a cached view entry into a ViewItem for the project explorer. The builder keeps the icon
 * provider and click handler it receives at construction and passes those same two into every
 * item. Each item also gets the entry's data, a ViewId made from the entry id, and the product
 * category the caller names. The attribute ties one instance to a matching project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewItemBuilder : IConcurrentViewItemBuilder
{
    private readonly IConcurrentViewIconProvider _viewIconProvider;
    private readonly IConcurrentViewItemClickHandler _viewItemClickHandler;

    public ConcurrentViewItemBuilder(IConcurrentViewItemClickHandler viewItemClickHandler,
        IConcurrentViewIconProvider viewIconProvider)
    {
        Guard.ThrowIf.Argument.IsNull(viewItemClickHandler, nameof(viewItemClickHandler));
        Guard.ThrowIf.Argument.IsNull(viewIconProvider, nameof(viewIconProvider));

        _viewIconProvider = viewIconProvider;
        _viewItemClickHandler = viewItemClickHandler;
    }

    /// <summary>
    /// Both arguments must be non-null, and the category comes from the caller rather than from the
    /// view data.
    /// </summary>
    public ViewItem Build(IDataCacheEntry<IViewData> viewDataCacheEntry, CategoryName productCategoryName)
    {
        Guard.ThrowIf.Argument.IsNull(viewDataCacheEntry, nameof(viewDataCacheEntry));
        Guard.ThrowIf.Argument.IsNull(productCategoryName, nameof(productCategoryName));

        IViewData viewData = viewDataCacheEntry.GetData();
        return new ViewItem(viewData, new ViewId(viewDataCacheEntry.Id), productCategoryName, _viewIconProvider,
            _viewItemClickHandler);
    }
}
