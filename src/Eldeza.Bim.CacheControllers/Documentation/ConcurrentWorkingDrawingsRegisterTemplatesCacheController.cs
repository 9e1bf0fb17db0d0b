/*
 * Builds the cache data for a working-drawings register from a product description by resolving
 * its sheets and documents table-template ids to entries in a concurrent table-template cache. The
 * table-template cache access, supplied once at construction, is the only state, and every lookup
 * goes through it. CreateData reads both ids and passes each to GetTemplateEntry, which skips the
 * cache for an empty id. ConfigureRouter tells the description router which product descriptions
 * to deliver and in what form.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers.Documentation;

/// <summary>
/// Контроллер кэша шаблонов реестра рабочих чертежей.
/// </summary>
[ProductDataCacheController]
internal sealed class ConcurrentWorkingDrawingsRegisterTemplatesCacheController :
    IConcurrentProductCacheController<IWorkingDrawingsRegisterTemplatesProductDescription,
        WorkingDrawingsRegisterTemplateEntries>
{
    #region Private fields

    private readonly IConcurrentCacheAccess<TableTemplate> _tableTemplateCacheAccess;

    #endregion

    /// <summary>
    /// Создает экземпляр <see cref="ConcurrentWorkingDrawingsRegisterTemplatesCacheController"/> с указанными параметрами.
    /// </summary>
    public ConcurrentWorkingDrawingsRegisterTemplatesCacheController(
        IConcurrentCacheAccess<TableTemplate> tableTemplateCacheAccess)
    {
        // A null cache access fails here rather than on the first lookup in CreateData.
        ThrowIf.Argument.IsNull(tableTemplateCacheAccess, nameof(tableTemplateCacheAccess));

        _tableTemplateCacheAccess = tableTemplateCacheAccess;
    }

    /// <inheritdoc />
    public WorkingDrawingsRegisterTemplateEntries CreateData(IWorkingDrawingsRegisterTemplatesProductDescription data)
    {
        ThrowIf.Argument.IsNull(data, nameof(data));

        IWorkingDrawingsRegisterTemplates templates = data.Templates;
        // The sheets entry comes first and the documents entry second; either can be null when its
        // id is empty.
        return new WorkingDrawingsRegisterTemplateEntries(
            GetTemplateEntry(templates.SheetsTemplateId),
            GetTemplateEntry(templates.DocumentsTemplateId));
    }

    /// <summary>
    /// Конфигурирует маршрутизатор дескрипций, необходимых контроллеру кэширования.
    /// </summary>
    /// <param name="router">Маршрутизатор дескрипций, в котором осуществляется конфигурация.</param>
    /// <returns>Конечный маршрутизатор дескрипций.</returns>
    public IProductDescriptionRouter<IWorkingDrawingsRegisterTemplatesProductDescription>
        ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        ThrowIf.Argument.IsNull(router, nameof(router));

        // The router is cast to its None-data form to reach ForProducts, and SelectLightweight
        // keeps Item2 of each routed tuple as the description passed to CreateData.
        return ((IRepositoryDescriptionRouter<None>)router).ForProducts<IWorkingDrawingsRegisterTemplatesProductDescription>()
            .SelectLightweight(data => data.Item2);
    }

    #region Private methods

    private IDataCacheEntry<TableTemplate> GetTemplateEntry(
        RepositoryObjectId templateId)
    {
        // An empty id means no template is set, so no cache entry is requested or created.
        if (templateId == RepositoryObjectId.Empty)
        {
            return null;
        }

        // The raw id is wrapped in an InstanceId, and the cache returns the existing entry for it
        // or adds one.
        return _tableTemplateCacheAccess.GetOrAddDataCacheEntry(new InstanceId(templateId));
    }

    #endregion
}
