/*
 * Assembles the cached IProductData of a product from its name, one cache entry per view, and the
 * entry of its category hierarchy. The router hands CreateData the product description together
 * with the collection of its views. Each view is sent to the document accessor registered for its
 * ViewType, and the hierarchy entry is looked up under the product id. The controller holds no
 * data itself, only references to the caches it draws from.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Bim.CacheControllers;

[ProductDataCacheController]
internal sealed class ConcurrentProductDataCacheController : IConcurrentProductCacheController<(INamedProductDescription ProductDescription, IReadOnlyCollection<IAnyViewDescription> ViewDescriptions), IProductData>
{
	private readonly IConcurrentCacheAccess<CategoryHierarchy> _hierarchyDataCacheAccess;
	/// <summary>
	/// Maps each accessor's DocumentType to that accessor; the map is built once in the
	/// constructor.
	/// </summary>
	private readonly IReadOnlyDictionary<Type, IConcurrentDocumentDataCacheAccess> _documentDataCacheAccess;

	public ConcurrentProductDataCacheController(
		IConcurrentCacheAccess<CategoryHierarchy> hierarchyDataCacheAccess,
		IReadOnlyList<IConcurrentDocumentDataCacheAccess> documentDataCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(documentDataCacheAccess, nameof(documentDataCacheAccess));
		Guard.ThrowIf.Argument.IsNull(hierarchyDataCacheAccess, nameof(hierarchyDataCacheAccess));
		_hierarchyDataCacheAccess = hierarchyDataCacheAccess;
		// ToDictionary throws ArgumentException if two accessors report the same DocumentType, so
		// each document type can be handled by only one accessor.
		_documentDataCacheAccess = documentDataCacheAccess.ToDictionary(x => x.DocumentType);
	}

	#region IConcurrentProductCacheController<(INamedProductDescription,IReadOnlyCollection<IAnyViewDescription>),IProductData> Members
	public SubscriberPriority Priority => SubscriberPriority.NormalPriority;

	public IProductData CreateData((INamedProductDescription ProductDescription, IReadOnlyCollection<IAnyViewDescription> ViewDescriptions) data)
	{
		// Entries keep the order in which ViewDescriptions are enumerated; an empty collection
		// yields a product with no views.
		var views = new List<IDataCacheEntry<IViewData>>(data.ViewDescriptions.Count);
		foreach (var viewDescription in data.ViewDescriptions)
		{
			var viewData = GetDocumentController(viewDescription).GetOrAddDataCacheEntry(viewDescription);
			views.Add(viewData);
		}

		// The product id is wrapped in an InstanceId before the hierarchy lookup.
		var category = _hierarchyDataCacheAccess.GetOrAddDataCacheEntry(new InstanceId(data.ProductDescription.Id));
		return new ProductData(data.ProductDescription.Name, views, category);
	}

	public IProductDescriptionRouter<(INamedProductDescription ProductDescription, IReadOnlyCollection<IAnyViewDescription> ViewDescriptions)> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));
		return router
			.ForProducts<INamedProductDescription>()
			.With<IAnyViewDescription>(selector => selector.SelectViews<IAnyViewDescription>())
			.SelectLightweight<(INamedProductDescription ProductDescription, IReadOnlyCollection<IAnyViewDescription> ViewDescriptions)>(
				data => (ProductDescription: data.Item2.Item2, ViewDescriptions: data.Item1));
	}

	#endregion

	/// <summary>
	/// Throws KeyNotFoundException when no registered accessor has a DocumentType equal to the
	/// view's ViewType.
	/// </summary>
	private IConcurrentDocumentDataCacheAccess GetDocumentController(IAnyViewDescription viewDescription)
		=> this._documentDataCacheAccess[viewDescription.ViewType];
}
