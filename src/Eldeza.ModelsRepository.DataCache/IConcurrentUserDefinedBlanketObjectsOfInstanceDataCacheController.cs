using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Обновляет информацию о видимости UserDefinedBlanketObjectOfInstance по ViewId
/// </summary>
/// <remarks>
///     IThreadSafe
/// </remarks>
public interface IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController
{
    /// <summary>
    /// Replaces the hidden blanket objects recorded for the view with the given set of instance
    /// ids.
    /// </summary>
    void UpdateUserDefinedBlanketObjectsObjectsForView(ViewId viewId, ReadOnlySet<ProductInstanceId> hiddenObjectIds);
}
