/*
 * Pushes a stamp part's facade and texts into their caches and builds one stamp data entry. That
 * entry references them, the view's sheet sources entry and the owner stamp's facade entry.
 * ClearData undoes only the pushes made under the part's own key. The caches are injected per
 * project lifetime scope, so all parts of a project share them.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// Links one stamp part's facade, texts, sheet sources and owner stamp into a single stamp data
/// entry. The facade, texts and data are all stored under the part's family id.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStampPartDataChannel : IConcurrentStampPartDataChannel
{
    private readonly IConcurrentDataCacheInternal<IStamp> _facadeCache;
    private readonly IConcurrentDataCacheInternal<StampSourceTexts> _textsCache;
    private readonly IConcurrentDataCacheInternal<IStampData> _dataCache;
    private readonly IConcurrentCacheAccess<DocumentationSheetStampSources> _sheetSourcesCacheAccess;

    public ConcurrentStampPartDataChannel(
        IConcurrentDataCacheInternal<IStamp> facadeCache,
        IConcurrentDataCacheInternal<StampSourceTexts> textsCache,
        IConcurrentDataCacheInternal<IStampData> dataCache,
        IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(facadeCache);
        Guard.ThrowIf.Argument.IsNull(textsCache);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(sheetSourcesCacheAccess);
        _facadeCache = facadeCache;
        _textsCache = textsCache;
        _dataCache = dataCache;
        _sheetSourcesCacheAccess = sheetSourcesCacheAccess;
    }

    public IDataCacheEntry<IStampData> PushData(StampPartId partId, IStamp facade, StampSourceTexts texts, bool isPlacementOverridden)
    {
        Guard.ThrowIf.Argument.IsNull(partId);
        Guard.ThrowIf.Argument.IsNull(facade);
        Guard.ThrowIf.Argument.IsNull(texts);
        // The family id is the single key for the facade, texts and data pushes, so ClearData
        // derives it the same way to reach the same entries.
        var id = partId.ToFamilyId().AsUntyped();
        // The facade and texts are pushed before the StampData is built because it holds their
        // returned entries rather than the values themselves.
        var facadeEntry = _facadeCache.PushData(id, facade);
        var textEntry = _textsCache.PushData(id, texts);
        // Keyed by view id, so two parts on the same view V receive the same sheet sources entry.
        // GetOrAdd creates the entry if it is absent and pushes no data into it.
        var sheetSourcesEntry = _sheetSourcesCacheAccess.GetOrAddDataCacheEntry(partId.ViewId.AsUntyped());
        // The owner stamp's facade entry (StampData's ownerStamp), keyed by the stamp id rather
        // than the part id.
        var stampSourcesEntry = _facadeCache.GetOrAddDataCacheEntry(partId.StampId.AsUntyped());
        // The first StampData argument is an empty collection. The entry returned by this push is
        // what the caller gets back.
        return _dataCache.PushData(id, new StampData([], facadeEntry, textEntry, sheetSourcesEntry, stampSourcesEntry, isPlacementOverridden));
    }

    public void ClearData(StampPartId partId)
    {
        Guard.ThrowIf.Argument.IsNull(partId);
        var id = partId.ToFamilyId().AsUntyped();
        // Clearing runs in the reverse of push order: data, then texts, then facade. The sheet
        // sources and owner-stamp entries are left alone, since they are keyed by view or stamp id
        // and can be shared with other parts.
        _dataCache.ClearData(id);
        _textsCache.ClearData(id);
        _facadeCache.ClearData(id);
    }
}
