/*
 * Resolves each placed product instance to the cache entry holding its base product's data. The
 * router reduces every instance description, paired with its base product, to that product's
 * ProductId, and CreateData looks up or adds the matching entry in the shared IProductData cache.
 * The entry is only referenced here, so this controller never builds product content itself.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Maps each placed instance to the cached data of its base product.
/// </summary>
[ProductInstanceDataCacheController]
internal sealed class ConcurrentProductOfProductInstanceCacheController :
	IConcurrentProductInstanceCacheController<ProductId, IProductOfProductInstance>
{
	private readonly IConcurrentCacheAccess<IProductData> _productDataAccess;

	public ConcurrentProductOfProductInstanceCacheController(IConcurrentCacheAccess<IProductData> productDataAccess)
	{
		Guard.ThrowIf.Argument.IsNull(productDataAccess, nameof(productDataAccess));
		_productDataAccess = productDataAccess;
	}

	#region IConcurrentProductInstanceCacheController<ProductId,IProductOfProductInstance> Members
	/// <summary>
	/// Low priority, unlike the data consumers.
	/// </summary>
	public SubscriberPriority Priority => SubscriberPriority.LowPriority;

	public IProductOfProductInstance CreateData(ProductId productId)
	{
		// Instances of the same product resolve to the same product entry.
		var productData = this._productDataAccess.GetOrAddDataCacheEntry(productId.AsUntyped());
		return new ProductOfProductInstance(productData);
	}

	public IInstanceDescriptionRouter<ProductId> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));
		// After WithBaseProduct, Item1 of the projected tuple is the base product's id, the only
		// value CreateData needs.
		return router
			.ForProducts<IAnyProductDescription>()
			.ForInstances<IAnyProductInstanceDescription>()
			.WithBaseProduct()
			.SelectLightweight(data => data.Item1);
	}
	#endregion
}
