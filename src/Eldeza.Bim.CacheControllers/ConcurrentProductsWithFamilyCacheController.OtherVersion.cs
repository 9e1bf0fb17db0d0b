/*
 * Shared base for controllers whose data is built over product data cache entries. ConfigureRouter
 * narrows the router to products of TProductDescription and keeps the selected descriptions.
 * CreateData then gets or adds one cache entry per description id and hands the list to the
 * subclass's CreateDataByProducts, which decides the concrete TCacheData.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers;

internal abstract partial class ConcurrentProductsWithFamilyCacheController<TProductDescription, TCacheData> :
	IConcurrentRepositoryCacheController<IReadOnlyCollection<TProductDescription>, TCacheData>
	where TProductDescription : class, IProductDescription
	where TCacheData : class, IProductsWithFamilyData
{
	protected ConcurrentProductsWithFamilyCacheController(IConcurrentCacheAccess<IProductData> productDataCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(productDataCacheAccess);

		_productDataCacheAccess = productDataCacheAccess;
	}

	public TCacheData CreateData(IReadOnlyCollection<TProductDescription> data)
	{
		Guard.ThrowIf.Argument.IsNull(data);

		// ToList runs every lookup before the subclass sees the list, keeping input order; an
		// empty collection gives an empty list.
		return CreateDataByProducts(
			data
				.Select(d => _productDataCacheAccess.GetOrAddDataCacheEntry(new(d.Id)))
				.ToList());
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<TProductDescription>> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router);

		return router
			.With(selector => selector.SelectProducts<TProductDescription>())
			.SelectLightweight(data => data.Item1);
	}
}
