/*
 * Caches the template entries for each reference and attached documents register product.
 * ConfigureRouter passes the product description itself on as the key. CreateData reads the
 * register template id from it and resolves that id to a shared TableTemplate cache entry, then
 * wraps the result in ReferenceAndAttachedDocumentsRegisterTemplateEntries. An unset template id
 * gives a null entry instead of a lookup.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using static Guard.ThrowIf;
using Eldeza.Bim.Descriptions;
using Eldeza.Functional;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ProductDataCacheController]
internal sealed class ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesCacheController
    : IConcurrentProductCacheController<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription,
        ReferenceAndAttachedDocumentsRegisterTemplateEntries>
{
    private readonly IConcurrentCacheAccess<TableTemplate> _tableTemplateCacheAccess;

    public ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesCacheController(
        IConcurrentCacheAccess<TableTemplate> tableTemplateCacheAccess)
    {
        Argument.IsNull(tableTemplateCacheAccess, nameof(tableTemplateCacheAccess));
        
        _tableTemplateCacheAccess = tableTemplateCacheAccess;
    }

    public ReferenceAndAttachedDocumentsRegisterTemplateEntries CreateData(
        IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription data)
    {
        Argument.IsNull(data, nameof(data));

        return new ReferenceAndAttachedDocumentsRegisterTemplateEntries(GetTemplateEntry(data.Templates.RegisterTemplateId));
    }

    public IProductDescriptionRouter<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription>
        ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));

        // Each routed item is a pair whose second element is the product description; nothing is
        // filtered, so every such product gets its own template entries.
        return router.ForProducts<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription>()
            .SelectLightweight(data => data.Item2);
    }

    /// <summary>
    /// Returns null for RepositoryObjectId.Empty, so a register without a template carries no
    /// entry; any other id is wrapped in InstanceId and fetched or added in the table template
    /// cache.
    /// </summary>
    private IDataCacheEntry<TableTemplate>? GetTemplateEntry(RepositoryObjectId templateId)
    {
        if (templateId == RepositoryObjectId.Empty)
            return null;

        return _tableTemplateCacheAccess.GetOrAddDataCacheEntry(new InstanceId(templateId));
    }
}
