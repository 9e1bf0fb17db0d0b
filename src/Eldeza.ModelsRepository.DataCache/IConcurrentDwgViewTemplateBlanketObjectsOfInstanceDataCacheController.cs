/*
 * Sets or clears, per view, the product instance identifiers passed as hidden objects for DWG view
 * template blanket data.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController
{
    void UpdateDwgViewTemplateBlanketObjectsForView(
        ViewId viewId,
        ReadOnlySet<ProductInstanceId> hiddenObjectIds);

    void ClearDwgViewTemplateBlanketObjectsForView(ViewId viewId);
}
