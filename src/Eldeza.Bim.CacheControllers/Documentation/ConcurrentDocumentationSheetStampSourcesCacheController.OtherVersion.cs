/*
 * Builds the per-sheet bundle of cache entries that a documentation sheet stamp draws its texts
 * and template from. ConfigureRouter turns each documentation sheet view in a documentation set
 * into a DocumentationSheetStampSourceIds record. That record holds the sheet, set and project
 * family ids plus the set product id. CreateData then resolves those ids into cache entries.
 * Sheets whose set has no top project instance are filtered out before any ids are built.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using static Guard.ThrowIf;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ViewDataCacheController]
internal sealed class ConcurrentDocumentationSheetStampSourcesCacheController : IConcurrentViewCacheController<DocumentationSheetStampSourceIds, DocumentationSheetStampSources>
{
    private readonly IConcurrentCacheAccess<StampSourceTexts> _textsCacheAccess;
    private readonly IConcurrentCacheAccess<DocumentationSetStampTemplateEntries> _templatesCacheAccess;

    public ConcurrentDocumentationSheetStampSourcesCacheController(IConcurrentCacheAccess<StampSourceTexts> textsCacheAccess,
                                                                   IConcurrentCacheAccess<DocumentationSetStampTemplateEntries> templatesCacheAccess)
    {
        Argument.IsNull(textsCacheAccess, nameof(textsCacheAccess));
        Argument.IsNull(templatesCacheAccess, nameof(templatesCacheAccess));

        _textsCacheAccess = textsCacheAccess;
        _templatesCacheAccess = templatesCacheAccess;
    }

    /// <summary>
    /// Each id becomes a get-or-add lookup. The three text entries come from the one text cache
    /// keyed by family id, while the template entry is keyed by the set product id wrapped as an
    /// InstanceId. The result holds cache entries, not resolved texts.
    /// </summary>
    public DocumentationSheetStampSources CreateData(DocumentationSheetStampSourceIds data)
    {
        var sheetSourcesEntry = _textsCacheAccess.GetOrAddDataCacheEntry(data.SheetFamilyId.AsUntyped());
        var setSourcesEntry = _textsCacheAccess.GetOrAddDataCacheEntry(data.SetFamilyId.AsUntyped());
        var projectSourcesEntry = _textsCacheAccess.GetOrAddDataCacheEntry(data.ProjectFamilyId.AsUntyped());
        var templateEntry = _templatesCacheAccess.GetOrAddDataCacheEntry(new InstanceId(data.SetProductId));

        return new DocumentationSheetStampSources(sheetSourcesEntry,
                                                  setSourcesEntry,
                                                  projectSourcesEntry,
                                                  templateEntry);
    }

    public IViewDescriptionRouter<DocumentationSheetStampSourceIds> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));

        // The set product is paired with the presence ids of its top project instances and then
        // combined with each sheet view in it. The tuple's first item holds that project id list
        // and the set product, and its second item holds the sheet view.
        return router.ForProducts<IDocumentationSetDescription>()
                     .With<FamilyId>(selector => selector.SelectTopInstances<IDocumentationProjectInstanceDescription>()
                                                         .SelectLightweight(projectInstance =>
                                                         projectInstance.DocumentationProjectPresence.Id))
                     .ForViews<IDocumentationSheetViewDescription>()
                     .WhereLightweight(data => data.Item1.Item1.Count > 0)
                     .SelectLightweight(data =>
                     {
                        (var projectIds, (_, var product)) = data.Item1;

                        // Reached only for a non-empty project id list, because the preceding
                        // Count > 0 filter drops sheets whose set has no top project instance.
                        return ToSourceIds(data.Item2, product, projectIds);
                     });
    }

    private static DocumentationSheetStampSourceIds ToSourceIds(IDocumentationSheetViewDescription sheet, IDocumentationSetDescription set, IReadOnlyCollection<FamilyId> projectIds)
    {
        // First() depends on the router's Count > 0 filter. With several project instances, only
        // the first in the collection's order is used.
        var projectId = projectIds.First();

        return new DocumentationSheetStampSourceIds(sheet.DocumentationSheetPresence.Id,
                                                    set.DocumentationSetPresence.Id,
                                                    projectId,
                                                    set.Id);
    }
}
