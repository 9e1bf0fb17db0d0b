/*
 * Maps the project's documentation set descriptions to product data cache entries and wraps them
 * in ProjectDocumentationSetsData. ConfigureRouter selects the documentation set products, and
 * CreateData resolves each of them to an entry in the product data cache by its Id, so the result
 * holds cache entries and not copies of product data.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProjectDocumentationSetsDataCacheController
	: IConcurrentRepositoryCacheController<IReadOnlyCollection<IDocumentationSetDescription>, ProjectDocumentationSetsData>
{
	private readonly IConcurrentCacheAccess<IProductData> _productDataCacheAccess;

	public ConcurrentProjectDocumentationSetsDataCacheController(
		IConcurrentCacheAccess<IProductData>
			productDataCacheAccess)
	{
		Argument.IsNull(productDataCacheAccess);
		_productDataCacheAccess = productDataCacheAccess;
	}
	
	public ProjectDocumentationSetsData CreateData(
		IReadOnlyCollection<IDocumentationSetDescription>
			data)
	{
		Argument.IsNull(data);
		
		// Capacity is preset to the input count because exactly one entry is added per
		// description; an empty input gives an empty list.
		var productDataBuilder =
			ConstantList.CreateBuilder<IDataCacheEntry<IProductData>>(
				data.Count);
		
		foreach (IDocumentationSetDescription documentationSet in
		         data)
		{
			// Entries follow the input's enumeration order, and a description whose Id repeats
			// adds another element rather than being skipped.
			productDataBuilder.Add(
				_productDataCacheAccess.GetOrAddDataCacheEntry(
					new InstanceId(
						documentationSet.Id)));
		}

		return new ProjectDocumentationSetsData(
			productDataBuilder.MoveToConstant());
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<IDocumentationSetDescription>> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Argument.IsNull(router);

		return router
			.With(
				selector =>
					selector.SelectProducts<
						IDocumentationSetDescription>())
			.SelectLightweight(data => data.Item1);
	}
}
