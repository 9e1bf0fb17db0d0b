/*
 * Builds the category hierarchy of a product for the product data cache. ConfigureRouter tells the
 * repository router which products to route and reduces each routed item to a pair of product
 * description and nested instance count. CreateData then receives that pair and asks the hierarchy
 * provider for the CategoryHierarchy. The provider does the actual work; this class only validates
 * and forwards.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProductCategorization.Data;
using Prisarix.Common.Guard;
using System;
using System.Linq;

namespace Eldeza.Bim.CacheControllers;

[ProductDataCacheController]
internal sealed class ConcurrentProductCategoryHierarchyCacheController :
	IConcurrentProductCacheController<(IProductDescriptionForCategorization ProductDescription, int NestedInstancesCount), CategoryHierarchy>
{
	private readonly IConcurrentProductCategoryHierarchyProvider _productCategoryHierarchyProvider;

	public ConcurrentProductCategoryHierarchyCacheController(IConcurrentProductCategoryHierarchyProvider productCategoryHierarchyProvider)
	{
		Guard.ThrowIf.Argument.IsNull(productCategoryHierarchyProvider, nameof(productCategoryHierarchyProvider));
		_productCategoryHierarchyProvider = productCategoryHierarchyProvider;
	}

	#region IConcurrentProductCacheController<(IProductDescriptionForCategorization ProductDescription, int NestedInstancesCount),CategoryHierarchy> Members
	public SubscriberPriority Priority => SubscriberPriority.NormalPriority;

	public CategoryHierarchy CreateData((IProductDescriptionForCategorization ProductDescription, int NestedInstancesCount) data)
	{
		// A negative count is rejected with an exception, while zero is accepted and passed on.
		// For example, a product with no selected top instances gives an Item1 count of 0.
		Guard.ThrowIf.Argument.Negative(data.NestedInstancesCount, nameof(data.NestedInstancesCount));
		return _productCategoryHierarchyProvider.GetProductHierarchy(data.ProductDescription, data.NestedInstancesCount);
	}

	public IProductDescriptionRouter<(IProductDescriptionForCategorization ProductDescription, int NestedInstancesCount)> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));
		// Only products implementing IProductDescriptionForCategorization are routed. The selector
		// picks their top instances, and the projection takes the description from Item2.Item2 and
		// the count of Item1 as NestedInstancesCount.
		return router
			.ForProducts<IProductDescriptionForCategorization>()
			.With(selector => selector.SelectTopInstances<IAnyProductInstanceDescription>())
			.SelectLightweight(
				tuple => (ProductDescription: tuple.Item2.Item2, NestedInstancesCount: tuple.Item1.Count));
	}
	#endregion
}
