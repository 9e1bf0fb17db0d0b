/*
 * Resolves the cached inputs that fill the stamp of a documentation sheet view. ConfigureRouter
 * pairs sheet views under a documentation set product with the family ids of the set's top-level
 * project instances and reduces each pair to a DocumentationSheetStampSourceIds key. CreateData
 * then turns that key into DocumentationSheetStampSources by fetching three stamp text entries and
 * one template entry through the two injected cache accesses, which are the only state held.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using static Guard.ThrowIf;
using Prisarix.Extensions;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ViewDataCacheController]
internal sealed class ConcurrentDocumentationSheetStampSourcesCacheController
    : IConcurrentViewCacheController<DocumentationSheetStampSourceIds, DocumentationSheetStampSources>
{
    private readonly IConcurrentCacheAccess<StampSourceTexts> _textsCacheAccess;
    private readonly IConcurrentCacheAccess<DocumentationSetStampTemplateEntries> _templatesCacheAccess;
    
    public ConcurrentDocumentationSheetStampSourcesCacheController(
        IConcurrentCacheAccess<StampSourceTexts> textsCacheAccess,
        IConcurrentCacheAccess<DocumentationSetStampTemplateEntries> templatesCacheAccess)
    {
        Argument.IsNull(textsCacheAccess, nameof(textsCacheAccess));
        Argument.IsNull(templatesCacheAccess, nameof(templatesCacheAccess));
        
        _textsCacheAccess = textsCacheAccess;
        _templatesCacheAccess = templatesCacheAccess;
    }
    
    /// <summary>
    /// Text entries are fetched or added by family id in sheet, set, project order, and the
    /// template entry by the set's product id; the subtype is copied from the key unchanged.
    /// </summary>
    public DocumentationSheetStampSources CreateData(DocumentationSheetStampSourceIds data)
        => new(_textsCacheAccess.GetOrAddDataCacheEntry(data.SheetFamilyId.AsUntyped()),
            _textsCacheAccess.GetOrAddDataCacheEntry(data.SetFamilyId.AsUntyped()),
            _textsCacheAccess.GetOrAddDataCacheEntry(data.ProjectFamilyId.AsUntyped()),
            _templatesCacheAccess.GetOrAddDataCacheEntry(new InstanceId(data.SetProductId)),
            data.Subtype);
    
    public IViewDescriptionRouter<DocumentationSheetStampSourceIds> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));
        
        // The With step attaches the presence ids of the set's top project instances, so each item
        // arrives as ((projectIds, (_, set)), sheet); items whose projectIds collection is empty
        // are dropped by the Where filter.
        return router.ForProducts<IDocumentationSetDescription>()
            .With<FamilyId>(
                selector => selector.SelectTopInstances<IDocumentationProjectInstanceDescription>()
                    .SelectLightweight(projectInstance => projectInstance.DocumentationProjectPresence.Id))
            .ForViews<IDocumentationSheetViewDescription>()
            .WhereLightweight(data => data.Item1.Item1.Count > 0)
            .SelectLightweight(data =>
            {
                var (projectIds, (_, set)) = data.Item1;
                return ToSourceIds(data.Item2, set, projectIds);
            });
    }

    /// <summary>
    /// First() is reached only for non-empty collections because of that filter; when a set has
    /// several project instances, only the first in collection order feeds the stamp.
    /// </summary>
    private static DocumentationSheetStampSourceIds ToSourceIds(
        IDocumentationSheetViewDescription sheet, IDocumentationSetDescription set,
        IReadOnlyCollection<FamilyId> projectIds)
        => new(sheet.DocumentationSheetPresence.Id, set.DocumentationSetPresence.Id,
            projectIds.First(), set.Id, DocumentationSubtypes.FromFamilyType(sheet.DocumentationSheetPresence.ActualFamilyType));
}
