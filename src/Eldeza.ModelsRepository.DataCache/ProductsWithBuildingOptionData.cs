using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache; 

/// <summary>
/// Products offering the building option; its inner entries are the product entries, so they are
/// invalidated together.
/// </summary>
public sealed class ProductsWithBuildingOptionData : IProductsWithBuildingOptionData, IProductsWithFamilyData, IDataWithInnerEntries {
	public ProductsWithBuildingOptionData(IReadOnlyList<IDataCacheEntry<IProductData>> products) {
		Guard.ThrowIf.Argument.IsNull(products);
		Products = products;
	}
	
	public IReadOnlyList<IDataCacheEntry<IProductData>> Products { get; }
	
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Products;
}
