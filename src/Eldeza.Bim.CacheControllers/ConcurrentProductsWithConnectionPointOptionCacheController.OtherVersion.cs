/*
 * Builds the products-with-connection-point-option cache data: the base controller selects
 * IProductWithConnectionPointDescription products from the router and looks up one product data
 * cache entry per description, and this class only wraps that list.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Filters;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithConnectionPointOptionCacheController :
	ConcurrentProductsWithFamilyCacheController<IProductWithConnectionPointDescription, IProductsWithConnectionPointOptionData>
{
	public ConcurrentProductsWithConnectionPointOptionCacheController(
		IConcurrentCacheAccess<IProductData> productDataCacheAccess)
		: base(productDataCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);
	}

	/// <summary>
	/// Called by the base CreateData with one entry per incoming description, in input order; an
	/// empty list is wrapped as is.
	/// </summary>
	protected override IProductsWithConnectionPointOptionData CreateDataByProducts(
		IReadOnlyList<IDataCacheEntry<IProductData>> entries)
	{
		Guard.ThrowIf.Argument.IsNull(entries);

		return new ProductsWithConnectionPointOptionData(entries);
	}
}
