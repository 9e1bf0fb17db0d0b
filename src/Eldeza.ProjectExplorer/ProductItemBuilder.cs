/*
 * Creates ProductItem nodes from cache entries for current and deprecated products. Both paths
 * pass the shared click handler, an id made from the entry id, a category hierarchy, and the items
 * comparer that CategoryHierarchies picks for that same hierarchy. This way the comparer always
 * matches the hierarchy it is given.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductItemBuilder : IProductItemBuilder
{
    private readonly IProductItemClickHandler _productItemClickHandler;

    public ProductItemBuilder(IProductItemClickHandler productItemClickHandler)
    {
        Guard.ThrowIf.Argument.IsNull(productItemClickHandler, nameof(productItemClickHandler));

        _productItemClickHandler = productItemClickHandler;
    }

    public ProductItem Build(IDataCacheEntry<IProductData> productDataCacheEntry)
    {
        Guard.ThrowIf.Argument.IsNull(productDataCacheEntry, nameof(productDataCacheEntry));

        // An unreadable hierarchy falls back to the default product hierarchy. The documentation
        // sets hierarchy gets the documentation comparer, and every other hierarchy gets the
        // general tree comparer.
        var categoryHierarchy = productDataCacheEntry.GetCategoryHierarchy();
        var productName = productDataCacheEntry.GetProductName();
        return new ProductItem(productName, new ProductId(productDataCacheEntry.Id),
            _productItemClickHandler, categoryHierarchy,
            CategoryHierarchies.GetItemsComparerForProduct(categoryHierarchy));
    }

    public ProductItem Build(IDataCacheEntry<DeprecatedProductData> deprecatedProductDataCacheEntry)
    {
        Guard.ThrowIf.Argument.IsNull(deprecatedProductDataCacheEntry, nameof(deprecatedProductDataCacheEntry));

        // Deprecated products ignore any stored hierarchy and always go under the fixed deprecated
        // hierarchy, which gets the general comparer.
        var hierarchy = CategoryHierarchies.DefaultDeprecatedProductHierarchy;
        var productName = deprecatedProductDataCacheEntry.GetDeprecatedProductName();
        return new ProductItem(productName, new ProductId(deprecatedProductDataCacheEntry.Id),
            _productItemClickHandler, hierarchy, CategoryHierarchies.GetItemsComparerForProduct(hierarchy));
    }
}
