/*
 * Binds the generic products-with-family controller to IProductWithTableViewProfileDescription and
 * wraps the product data cache entries it receives into ProductsWithTableViewProfileOptionData.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithTableViewProfileOptionCacheController
	: ConcurrentProductsWithFamilyCacheController<
		IProductWithTableViewProfileDescription,
		IProductsWithTableViewProfileOptionData>
{
	public ConcurrentProductsWithTableViewProfileOptionCacheController(
		IConcurrentCacheAccess<IProductData> productDataCacheAccess)
		: base(productDataCacheAccess)
	{
		// Runs only after the base constructor call, which has already been given the same
		// argument.
		Argument.IsNull(productDataCacheAccess);
	}

	protected override IProductsWithTableViewProfileOptionData CreateDataByProducts(
		IReadOnlyList<IDataCacheEntry<IProductData>> entries)
	{
		Argument.IsNull(entries);
		// Passes the list through unchanged: no filtering, reordering or extra cache lookups
		// happen here.
		return new ProductsWithTableViewProfileOptionData(entries);
	}
}
