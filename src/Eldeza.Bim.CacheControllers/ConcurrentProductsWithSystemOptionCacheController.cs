/*
 * Binds the generic products-with-family controller to IProductWithSystemDescription and wraps the
 * product data cache entries it receives into ProductsWithSystemOptionData.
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
internal sealed class ConcurrentProductsWithSystemOptionCacheController
	: ConcurrentProductsWithFamilyCacheController<
		IProductWithSystemDescription,
		IProductsWithSystemOptionData>
{
	public ConcurrentProductsWithSystemOptionCacheController(
		IConcurrentCacheAccess<IProductData> productDataCacheAccess)
		: base(productDataCacheAccess)
	{
		// The base constructor has already received the argument by the time this check runs.
		Argument.IsNull(productDataCacheAccess);
	}

	protected override IProductsWithSystemOptionData CreateDataByProducts(
		IReadOnlyList<IDataCacheEntry<IProductData>> entries)
	{
		Argument.IsNull(entries);
		// The entries are handed over as given; this method neither filters nor reorders them.
		return new ProductsWithSystemOptionData(entries);
	}
}
