/*
 * Produces the data object for a reference and attached documents register inside a sheet title
 * block. This class adds no lookup of its own: the constructor forwards every cache access to the
 * base class, and the single override only wraps what the base hands it.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using static Guard.ThrowIf;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

/// <summary>
/// Register placed inside a sheet title block; the base class gathers stamp data, sheet stamp
/// sources, content and templates into the entries passed to CreateRegisterInStampData.
/// </summary>
[FamilyDataCacheController]
internal sealed class ConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCacheController
    : ConcurrentDocumentationRegisterInStampDataCacheControllerBase<IReferenceAndAttachedDocumentsRegisterInStamp,
        ReferenceAndAttachedDocumentsRegisterTemplateEntries, IReferenceAndAttachedDocumentsRegisterInStampData>
{
    /// <summary>
    /// Six cache accesses, including the table's own cache and the repository, go unchanged to the
    /// base. This class has no fields, so every cache or repository lookup for this register
    /// happens in the base.
    /// </summary>
    public ConcurrentReferenceAndAttachedDocumentsRegisterInStampDataCacheController(
        IConcurrentCacheAccess<IReferenceAndAttachedDocumentsRegisterInStamp> tableCacheAccess,
        IConcurrentRepository repository, IConcurrentCacheAccess<IStampData> stampDataCacheAccess,
        IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess,
        IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
        IConcurrentCacheAccess<ReferenceAndAttachedDocumentsRegisterTemplateEntries> templateEntriesCacheAccess)
        : base(tableCacheAccess, repository, stampDataCacheAccess, sheetSourcesCacheAccess, contentCacheAccess,
            templateEntriesCacheAccess)
    {
        // These checks run after the base constructor has received the same arguments.
        Argument.IsNull(tableCacheAccess, nameof(tableCacheAccess));
        Argument.IsNull(repository, nameof(repository));
        Argument.IsNull(stampDataCacheAccess, nameof(stampDataCacheAccess));
        Argument.IsNull(sheetSourcesCacheAccess, nameof(sheetSourcesCacheAccess));
        Argument.IsNull(contentCacheAccess, nameof(contentCacheAccess));
        Argument.IsNull(templateEntriesCacheAccess, nameof(templateEntriesCacheAccess));
    }

    /// <summary>
    /// Only the null check and wrapping happen here. Which entries exist, and when they are
    /// refreshed, is decided by the base before this call.
    /// </summary>
    protected override IReferenceAndAttachedDocumentsRegisterInStampData CreateRegisterInStampData(
        DocumentationRegisterInStampEntries<IReferenceAndAttachedDocumentsRegisterInStamp,
            ReferenceAndAttachedDocumentsRegisterTemplateEntries> entries)
    {
        // A null entries object throws before any data object is built.
        Argument.IsNull(entries, nameof(entries));
        
        // Each call builds a new data object; nothing is stored or reused by this class.
        return new ReferenceAndAttachedDocumentsRegisterInStampData(entries);
    }
}
