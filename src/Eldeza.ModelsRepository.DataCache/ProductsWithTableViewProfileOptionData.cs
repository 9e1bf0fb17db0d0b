/*
 * Keeps the product entries that carry a table view profile option. A null list is refused, and
 * the same list serves directly as the inner cache entries.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductsWithTableViewProfileOptionData : IProductsWithTableViewProfileOptionData, IProductsWithFamilyData, IDataWithInnerEntries {
	public ProductsWithTableViewProfileOptionData(IReadOnlyList<IDataCacheEntry<IProductData>> products) {
		Guard.ThrowIf.Argument.IsNull(products);
		Products = products;
	}

	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Products;
	
	public IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
}
