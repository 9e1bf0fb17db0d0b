/*
 * Turns a product description and its nested instance descriptions into an
 * IProductWithNestedInstances that holds cache entries, not copies of the data. ConfigureRouter
 * decides which description data reaches CreateData, and CreateData resolves every description to
 * an entry in one of the two concurrent caches passed to the constructor.
 */
using System;
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers;

[ProductDataCacheController]
internal sealed class ConcurrentProductWithNestedInstancesCacheController
	: IConcurrentProductCacheController<
		(IReadOnlyCollection<IAnyProductInstanceDescription>, IAnyProductDescription),
		IProductWithNestedInstances>
{
	private readonly IConcurrentCacheAccess<IProductWithEveryFamily> _productWithEveryFamilyAccess;

	/// <summary>
	/// Built once in the constructor as a closure over the instance cache, so that cache needs no
	/// field of its own; each call keys the instance cache by the description's untyped Id.
	/// </summary>
	private readonly Func<IAnyProductInstanceDescription, IDataCacheEntry<IInstanceWithEveryFamily>>
		_instanceWithEveryFamilyByDescriptionSelector;

	public ConcurrentProductWithNestedInstancesCacheController(
		IConcurrentCacheAccess<IInstanceWithEveryFamily> instanceWithEveryFamilyAccess,
		IConcurrentCacheAccess<IProductWithEveryFamily> productWithEveryFamilyAccess)
	{
		Argument.IsNull(productWithEveryFamilyAccess);
		Argument.IsNull(instanceWithEveryFamilyAccess);
		
		_productWithEveryFamilyAccess = productWithEveryFamilyAccess;
		_instanceWithEveryFamilyByDescriptionSelector = nestedInstance =>
			instanceWithEveryFamilyAccess.GetOrAddDataCacheEntry(
				nestedInstance.Id.AsUntyped());
	}

	public IProductDescriptionRouter<(IReadOnlyCollection<IAnyProductInstanceDescription>, IAnyProductDescription)>
		ConfigureRouter(
			IRepositoryDescriptionRouterWithNoneData router)
	{
		Argument.IsNull(router);

		return router
			.ForProducts<IAnyProductDescription>()
			.With(selector => 
				selector.SelectInstances<IAnyProductInstanceDescription>())
			.SelectLightweight(data => (data.Item1, data.Item2.Item2));
	}

	/// <summary>
	/// Makes one instance entry per element of Item1 through the selector above; the product entry
	/// is keyed by an InstanceId built from the product description's Id.
	/// </summary>
	public IProductWithNestedInstances CreateData((IReadOnlyCollection<IAnyProductInstanceDescription>, IAnyProductDescription) data) =>
		new ProductWithNestedInstances(
			data.Item1.ToConstantList(
				_instanceWithEveryFamilyByDescriptionSelector),
			_productWithEveryFamilyAccess.GetOrAddDataCacheEntry(
				new InstanceId(
					data.Item2.Id)));
}
