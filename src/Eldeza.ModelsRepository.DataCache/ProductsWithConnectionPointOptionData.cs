/*
 * Wraps the list of product entries that carry a connection-point option. The constructor refuses
 * null, and the same list is returned as the inner cache entries.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductsWithConnectionPointOptionData : IProductsWithConnectionPointOptionData, IProductsWithFamilyData, IDataWithInnerEntries {
	public ProductsWithConnectionPointOptionData(IReadOnlyList<IDataCacheEntry<IProductData>> products) {
		Guard.ThrowIf.Argument.IsNull(products);
		Products = products;
	}
	
	public IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
	
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Products;
}
