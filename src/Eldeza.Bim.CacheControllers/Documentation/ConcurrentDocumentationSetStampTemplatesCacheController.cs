/*
 * Resolves the stamp templates of a documentation set into cache entries, one slot per template
 * kind. CreateData reads the ten template ids from the product description. Through
 * GetSlotEntries, it pairs each id with the cached table template and stamp marker map that share
 * that id.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ProductDataCacheController]
internal sealed class ConcurrentDocumentationSetStampTemplatesCacheController
	: IConcurrentProductCacheController<IDocumentationSetStampTemplatesProductDescription,
		DocumentationSetStampTemplateEntries>
{
	private readonly IConcurrentCacheAccess<TableTemplate> _tableTemplateCacheAccess;
	private readonly IConcurrentCacheAccess<StampMarkerMap> _markerMapCacheAccess;

	public ConcurrentDocumentationSetStampTemplatesCacheController(
		IConcurrentCacheAccess<TableTemplate> tableTemplateCacheAccess,
		IConcurrentCacheAccess<StampMarkerMap> markerMapCacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(tableTemplateCacheAccess);
		Guard.ThrowIf.Argument.IsNull(markerMapCacheAccess);

		_tableTemplateCacheAccess = tableTemplateCacheAccess;
		_markerMapCacheAccess = markerMapCacheAccess;
	}

	public DocumentationSetStampTemplateEntries CreateData(IDocumentationSetStampTemplatesProductDescription data)
	{
		Guard.ThrowIf.Argument.IsNull(data);

		var templates = data.Templates;
		// Argument order fixes which slot each template fills in
		// DocumentationSetStampTemplateEntries. A template id left empty yields a null slot there.
		return new DocumentationSetStampTemplateEntries(GetSlotEntries(templates.MainSetTitleTemplateId),
			GetSlotEntries(templates.DocumentTitleTemplateId),
			GetSlotEntries(templates.Form3TemplateId), GetSlotEntries(templates.Form5TemplateId),
			GetSlotEntries(templates.Form6TemplateId),
			GetSlotEntries(templates.InventoryTemplateId), GetSlotEntries(templates.ApprovalTemplateId),
			GetSlotEntries(templates.SecondApprovalTemplateId),
			GetSlotEntries(templates.ThirdApprovalTemplateId),
			GetSlotEntries(templates.PageNumberingTemplateId));
	}

	public IProductDescriptionRouter<IDocumentationSetStampTemplatesProductDescription> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router);

		// Only the second element of the routed pair is kept as the description handed to
		// CreateData.
		return router.ForProducts<IDocumentationSetStampTemplatesProductDescription>()
			.SelectLightweight(data => data.Item2);
	}

	/// <summary>
	/// Returns null for an empty id instead of a slot whose cache entries would point at no
	/// template. Otherwise both entries are keyed by one InstanceId, so the table template and its
	/// marker map refer to the same template.
	/// </summary>
	private StampTemplateSlotEntries GetSlotEntries(RepositoryObjectId templateId)
	{
		if (templateId == RepositoryObjectId.Empty)
		{
			return null;
		}

		var instanceId = new InstanceId(templateId);
		return new StampTemplateSlotEntries(
			_tableTemplateCacheAccess.GetOrAddDataCacheEntry(instanceId),
			_markerMapCacheAccess.GetOrAddDataCacheEntry(instanceId));
	}
}
