/*
 * Builds the products-with-building-option cache data: the base controller selects
 * IProductWithBuildingDescription products from the router and looks up one product data cache
 * entry per description, and this class only wraps the resulting list.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Filters;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithBuildingOptionCacheController :
	ConcurrentProductsWithFamilyCacheController<IProductWithBuildingDescription, IProductsWithBuildingOptionData>
{
	public ConcurrentProductsWithBuildingOptionCacheController(
		IConcurrentCacheAccess<IProductData> productDataCacheAccess)
		: base(productDataCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);
	}

	/// <summary>
	/// Called by the base CreateData with one entry per incoming description, in input order; an
	/// empty list is wrapped as is.
	/// </summary>
	protected override IProductsWithBuildingOptionData CreateDataByProducts(
		IReadOnlyList<IDataCacheEntry<IProductData>> entries)
	{
		Guard.ThrowIf.Argument.IsNull(entries);

		return new ProductsWithBuildingOptionData(entries);
	}
}
