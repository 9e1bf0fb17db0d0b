/*
 * Holds a project's product cache entries, rejecting a null list, and hands that same list back as
 * its inner cache entries, so anything walking nested entries reaches every product.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ProjectData : IProjectData, IDataWithInnerEntries
    {
        public ProjectData(IReadOnlyList<IDataCacheEntry<IProductData>> products)
        {
            ThrowIf.Argument.IsNull(products, nameof(products));

            Products = products;
        }

        public IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Products;
    }
}
