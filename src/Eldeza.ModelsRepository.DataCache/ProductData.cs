/*
 * Combines a product's name with cache entries for its views and its category hierarchy, exposing
 * the entries as nested cache entries.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ProductData : IProductData
    {
        public ProductData(
            IProductName productName,
            IReadOnlyList<IDataCacheEntry<IViewData>> views,
            IDataCacheEntry<CategoryHierarchy> componentHierarchy)
        {
            // All three arguments are guarded against null, so the hierarchy entry can always be
            // appended without a check.
            Guard.ThrowIf.Argument.IsNull(productName);
            Guard.ThrowIf.Argument.IsNull(componentHierarchy);
            Guard.ThrowIf.Argument.IsNull(views);

            ProductName = productName;
            Views = views;
            CategoryHierarchy = componentHierarchy;
        }

        public IProductName ProductName { get; }

        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy { get; }

        public IReadOnlyList<IDataCacheEntry<IViewData>> Views { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // Every view entry comes first in list order, and the category hierarchy entry
                // comes last.
                return Views.Cast<IDataCacheEntry<object>>().Append(CategoryHierarchy);
            }
        }

        #endregion
    }
}
