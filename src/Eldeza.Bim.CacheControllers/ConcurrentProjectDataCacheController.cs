/*
 * Builds project data as a list of product-data cache entries, one per repository object id
 * supplied by the router. ConfigureRouter takes its routing from the all-product-ids provider, so
 * CreateData receives that id collection. Each id is wrapped in an InstanceId and looked up or
 * added in the shared IProductData cache, and the entries are passed to ProjectData without
 * reading their contents.
 */
using Eldeza.Bim.RouterProviders;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Project data is the list of product entries for every product id in the repository.
/// </summary>
[RepositoryDataCacheController]
internal sealed class ConcurrentProjectDataCacheController : IConcurrentRepositoryCacheController<IReadOnlyCollection<RepositoryObjectId>, IProjectData>
{
	private readonly IConcurrentCacheAccess<IProductData> _productDataCacheController;

	public ConcurrentProjectDataCacheController(IConcurrentCacheAccess<IProductData> productDataCacheController)
	{
		Guard.ThrowIf.Argument.IsNull(productDataCacheController, nameof(productDataCacheController));
		this._productDataCacheController = productDataCacheController;
	}

	#region IConcurrentRepositoryCacheController<IReadOnlyCollection<RepositoryObjectId>,IProjectData> Members
	public SubscriberPriority Priority => SubscriberPriority.NormalPriority;

	public IProjectData CreateData(IReadOnlyCollection<RepositoryObjectId> data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));
		// Entries follow the enumeration order of data; an empty collection yields a project with
		// no products, and a repeated id adds one entry per occurrence.
		var productData = new List<IDataCacheEntry<IProductData>>();
		foreach (var productId in data)
			productData.Add(this._productDataCacheController.GetOrAddDataCacheEntry(new InstanceId(productId)));
		return new ProjectData(productData);
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));
		// The router comes from the provider type rather than being configured here, so which ids
		// arrive depends entirely on that provider.
		return router.From<IAllProductIdsRepositoryRouterProvider, IRepositoryDescriptionRouter<IReadOnlyCollection<RepositoryObjectId>>>();
	}
	#endregion
}
