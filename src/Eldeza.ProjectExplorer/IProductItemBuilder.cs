/*
 * Declares builder contracts that turn data cache entries into explorer tree items: a view paired
 * with its product's category name, a product, or a deprecated product.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer
{
    public interface IConcurrentViewItemBuilder
    {
        ViewItem Build(IDataCacheEntry<IViewData> viewDataCacheEntry, CategoryName productCategoryName);
    }

    public interface IProductItemBuilder
    {
        ProductItem Build(IDataCacheEntry<IProductData> productDataCacheEntry);

        ProductItem Build(IDataCacheEntry<DeprecatedProductData> deprecatedProductDataCacheEntry);
    }
}
