/*
 * Keeps the product entries that have a DWG view template option. A null list is refused, and the
 * list itself doubles as the inner cache entries through covariance.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductsWithDwgViewTemplateOptionData : IProductsWithDwgViewTemplateOptionData, IProductsWithFamilyData, IDataWithInnerEntries {
	public ProductsWithDwgViewTemplateOptionData(IReadOnlyList<IDataCacheEntry<IProductData>> products) {
		Guard.ThrowIf.Argument.IsNull(products);
		Products = products;
	}

	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Products;
	
	public IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
}
