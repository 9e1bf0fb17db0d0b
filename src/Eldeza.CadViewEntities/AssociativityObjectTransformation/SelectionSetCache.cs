/*
 * Converts the view's selection set into product instance or family ids at most once per
 * successful run. GetOrConvertSelectionSet calls ConvertSelectionSet, which reports through its
 * out flag whether the list may be kept. Only then is the list stored, and later calls return it.
 * TryHandleEntity adds the id mapped to an entity's object id.
 */
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

internal sealed partial class SelectionSetCache {
    private readonly IConcurrentReadOnlyDwgViewDocumentObjectIdMap _dwgViewDocumentObjectIdMap;

    private readonly SelectedObjectIdsCollection _selectionSetIds;

    private ConstantList<ProductInstanceOrFamilyId>? _cache;

    /// <summary>
    /// Set only together with _cache, so a true flag means _cache holds a list.
    /// </summary>
    private bool _cached;

    public SelectionSetCache(
        IConcurrentReadOnlyDwgViewDocumentObjectIdMap dwgViewDocumentObjectIdMap,
        SelectedObjectIdsCollection selectionSetIds) {
        Guard.ThrowIf.Argument.IsNull(dwgViewDocumentObjectIdMap);

        _selectionSetIds = selectionSetIds;
        _dwgViewDocumentObjectIdMap = dwgViewDocumentObjectIdMap;
    }

    public ReadOnlyList<ProductInstanceOrFamilyId> GetOrConvertSelectionSet(OpenCadObjectService openService) {
        if (_cached) {
            return _cache!.Value;
        }

        var list = ConvertSelectionSet(openService, out var cache);

        // When the conversion reports that the list may not be kept, it is returned but not
        // stored, so the next call converts again.
        if (cache) {
            _cache = list;
            _cached = true;
        }

        return list;
    }

    private bool TryHandleEntity(
        SpaceRigidViewEntity entity,
        ConstantList<ProductInstanceOrFamilyId>.Builder selectedUniqueInstances) {
        // An entity with no mapped id adds nothing, and the false result lets the caller tell it
        // was skipped.
        if (_dwgViewDocumentObjectIdMap.TryGetInstanceId(entity.ObjectId, out var id)) {
            selectedUniqueInstances.Add(id);
            return true;
        }

        return false;
    }
}
