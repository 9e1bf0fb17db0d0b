/*
 * Builds a product's GUI descriptor from the product name plus cache entries for its top-level
 * instances and its drawable family presences. ConfigureRouter projects each named product and its
 * selected top instances into a GraphicContentComposition. CreateData does not build child
 * descriptors itself; it resolves their ids through two other caches. The family cache holds
 * IFamilyGuiDescriptor values, the same type the family GUI controller produces.
 */
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers.ProductGuiDescriptors;

[ProductDataCacheController]
// ReSharper disable once SuggestBaseTypeForParameter - лучше объявить конкретный тип на тот случай, если интерфейс IConcurrentProductDataCacheController обнаружится в статическом конструкторе, инициализируемом во время конструирования фабрики замыкания.
internal sealed class ConcurrentProductGuiDescriptorCacheController
	: IConcurrentProductCacheController<GraphicContentComposition, IProductGuiDescriptor>
{
	/// <summary>
	/// Supplies one descriptor entry per top-level instance id.
	/// </summary>
	private readonly IConcurrentCacheAccess<IProductInstanceGuiDescriptor> _productInstanceGuiDescriptorCache;
	/// <summary>
	/// Supplies one descriptor entry per drawable family presence id.
	/// </summary>
	private readonly IConcurrentCacheAccess<IFamilyGuiDescriptor> _familyGuiDescriptorCache;

	public ConcurrentProductGuiDescriptorCacheController(IConcurrentCacheAccess<IProductInstanceGuiDescriptor> productInstanceGuiDescriptorCache,
	                                                     IConcurrentCacheAccess<IFamilyGuiDescriptor> familyGuiDescriptorCache)
	{
		Guard.ThrowIf.Argument.IsNull(familyGuiDescriptorCache, nameof(familyGuiDescriptorCache));
		Guard.ThrowIf.Argument.IsNull(productInstanceGuiDescriptorCache, nameof(productInstanceGuiDescriptorCache));

		_productInstanceGuiDescriptorCache = productInstanceGuiDescriptorCache;
		_familyGuiDescriptorCache = familyGuiDescriptorCache;
	}

	/// <summary>
	/// The ids are collected lazily with Select and requested in bulk through
	/// GetOrAddDataCacheEntries. For example, a product with 3 top instances and 2 family presences
	/// asks for 3 instance entries and 2 family entries.
	/// </summary>
	public IProductGuiDescriptor CreateData(GraphicContentComposition data)
	{
		return new ProductGuiDescriptor(data.Name,
		                                _productInstanceGuiDescriptorCache.GetOrAddDataCacheEntries(data.TopInstances.Select(i => i.Id)),
		                                _familyGuiDescriptorCache.GetOrAddDataCacheEntries(data.DrawableFamilyPresences.Select(f => f.Id)));
	}

	/// <summary>
	/// In the routed tuple, Item1 holds the selected top instances. Item2.Item2 is the product
	/// description, which supplies both the name (Name.Name) and the family presences.
	/// </summary>
	public IProductDescriptionRouter<GraphicContentComposition> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		// The instance kind is always Regular here, and only top instances are selected, not
		// nested ones.
		return router.ForProducts<INamedProductWithSpaceGraphicFamiliesDescription>()
		             .With(selector => selector.SelectTopInstances<IAnyProductInstanceDescription>())
				.SelectLightweight(data => new GraphicContentComposition(data.Item2.Item2.Name.Name,
				                                                         data.Item1,
				                                                         data.Item2.Item2.DrawableFamilyPresences,
				                                                         ProductInstanceKind.Regular));
	}
}
