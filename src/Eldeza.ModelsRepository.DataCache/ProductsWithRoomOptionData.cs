/*
 * Keeps the product entries that carry a room option. A null list is refused, and the same list is
 * exposed as the inner cache entries.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductsWithRoomOptionData : IProductsWithRoomOptionData, IProductsWithFamilyData, IDataWithInnerEntries {
	public ProductsWithRoomOptionData(IReadOnlyList<IDataCacheEntry<IProductData>> products) {
		Guard.ThrowIf.Argument.IsNull(products);
		Products = products;
	}
	
	public IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
	
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Products;
}
