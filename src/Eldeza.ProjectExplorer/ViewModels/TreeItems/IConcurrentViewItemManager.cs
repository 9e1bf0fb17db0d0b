using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Projection;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Keeps the view items under the product items in step with the products' views and the views' projections.
/// </summary>
internal interface IConcurrentViewItemManager :
    IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy,
        IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber<object, ViewProjectionEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Raised when the data of view items changed.
    /// </summary>
    event EventHandler<ViewItemsChangedEventArgs>? ViewItemsChanged;

    /// <summary>
    /// Makes the product item's view items those of the product's data.
    /// </summary>
    void UpdateViewsFor(ProductItem targetProductItem, IProductData newProductData);

    /// <summary>
    /// Removes the product item's view items.
    /// </summary>
    void ClearViewsFor(ProductItem targetProductItem);
}
