/*
 * Reads display data from product cache entries, with fallbacks for data that is not yet
 * available.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ProjectExplorer;

internal static class ProductDataExtensions
{
    internal static CategoryHierarchy GetCategoryHierarchy(this IDataCacheEntry<IProductData> productDataCacheEntry)
    {
        Guard.ThrowIf.Argument.IsNull(productDataCacheEntry, nameof(productDataCacheEntry));

        // Both the entry's data and its category hierarchy must be readable. If either one is not,
        // the product goes under the default Components hierarchy.
        if (productDataCacheEntry.TryGetData(out var productData) &&
            productData.CategoryHierarchy.TryGetData(out var categoryHierarchy))
        {
            return categoryHierarchy;
        }

        return CategoryHierarchies.DefaultProductHierarchy;
    }

    internal static string GetDeprecatedProductName(
        this IDataCacheEntry<DeprecatedProductData> deprecatedProductDataCacheEntry)
    {
        Guard.ThrowIf.Argument.IsNull(deprecatedProductDataCacheEntry, nameof(deprecatedProductDataCacheEntry));

        // While the deprecated product's data cannot be read, the localized Loading string stands
        // in for its name.
        return deprecatedProductDataCacheEntry.TryGetData(out var deprecatedProductData)
            ? deprecatedProductData.Name
            : Resources.Strings.Loading;
    }
}
