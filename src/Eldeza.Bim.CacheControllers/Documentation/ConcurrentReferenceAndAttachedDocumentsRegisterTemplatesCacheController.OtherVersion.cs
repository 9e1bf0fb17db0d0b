/*
 * Produces the template entries for reference and attached documents register template products.
 * The router selects the product description itself, and CreateData reads its register template
 * id. GetTemplateEntry turns that id into a table template cache entry, or into null when no
 * template is set.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ProductDataCacheController]
internal sealed class ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesCacheController : IConcurrentProductCacheController<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription, ReferenceAndAttachedDocumentsRegisterTemplateEntries>
{
    private readonly IConcurrentCacheAccess<TableTemplate> _tableTemplateCacheAccess;

    public ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesCacheController(IConcurrentCacheAccess<TableTemplate> tableTemplateCacheAccess)
    {
        Argument.IsNull(tableTemplateCacheAccess, nameof(tableTemplateCacheAccess));

        _tableTemplateCacheAccess = tableTemplateCacheAccess;
    }

    /// <summary>
    /// The result always carries exactly one template entry, and that entry may be null.
    /// </summary>
    public ReferenceAndAttachedDocumentsRegisterTemplateEntries CreateData(IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription data)
    {
        Argument.IsNull(data, nameof(data));

        return new ReferenceAndAttachedDocumentsRegisterTemplateEntries(
            GetTemplateEntry(data.Templates.RegisterTemplateId));
    }

    public IProductDescriptionRouter<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));

        return router.ForProducts<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription>()
            .SelectLightweight(data => data.Item2);
    }

    /// <summary>
    /// An id equal to RepositoryObjectId.Empty means there is no template, so the method returns
    /// null instead of doing a lookup. Any other id is wrapped as an InstanceId and fetched or
    /// added in the table template cache.
    /// </summary>
    private IDataCacheEntry<TableTemplate>? GetTemplateEntry(RepositoryObjectId templateId)
    {
        if (templateId == RepositoryObjectId.Empty)
        {
            return null;
        }

        var tableTemplateId = new InstanceId(templateId);

        return _tableTemplateCacheAccess.GetOrAddDataCacheEntry(tableTemplateId);
    }
}
