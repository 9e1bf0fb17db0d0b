using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Обновляет информацию о видимости IProductInstanceUserDefinedLayer по ViewId
/// </summary>
/// <remarks>
///     IThreadSafe
/// </remarks>
public interface IConcurrentProductInstanceUserDefinedLayersDataCacheController
{
    /// <summary>
    /// Updates the cached visibility of user-defined layers for the given view; the "IfNeeded" name
    /// implies unchanged input may leave the cache untouched.
    /// </summary>
    void UpdateIfNeeded(ViewId viewId, ReadOnlyList<IProductInstanceUserDefinedLayer> productInstanceLayers);
}
