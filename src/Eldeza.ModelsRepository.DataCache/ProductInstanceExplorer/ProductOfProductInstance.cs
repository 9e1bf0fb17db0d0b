/*
 * Wraps the single cache entry for a product instance's product data, which must be non-null, and
 * reports it as the only inner cache entry.
 */
using System.Collections.Generic;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer
{
    public sealed class ProductOfProductInstance : IProductOfProductInstance
    {
        public ProductOfProductInstance(IDataCacheEntry<IProductData> productData)
        {
            Guard.ThrowIf.Argument.IsNull(productData);
            ProductData = productData;
        }

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            // The iterator yields exactly one item and is re-run on each enumeration.
            get { yield return ProductData; }
        }

        public IDataCacheEntry<IProductData> ProductData { get; }
    }
}
