/*
 * Builds the products-with-DWG-view-template-option cache data: the base controller selects
 * IProductWithDwgViewTemplateOptionDescription products from the router and looks up one product
 * data cache entry per description, and this class only wraps that list.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Filters;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithDwgViewTemplateOptionCacheController :
	ConcurrentProductsWithFamilyCacheController<IProductWithDwgViewTemplateOptionDescription, IProductsWithDwgViewTemplateOptionData>
{
	public ConcurrentProductsWithDwgViewTemplateOptionCacheController(
		IConcurrentCacheAccess<IProductData> productDataCacheAccess)
		: base(productDataCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);
	}

	/// <summary>
	/// Called by the base CreateData with one entry per incoming description, in input order; an
	/// empty list is wrapped as is.
	/// </summary>
	protected override IProductsWithDwgViewTemplateOptionData CreateDataByProducts(
		IReadOnlyList<IDataCacheEntry<IProductData>> entries)
	{
		Guard.ThrowIf.Argument.IsNull(entries);

		return new ProductsWithDwgViewTemplateOptionData(entries);
	}
}
