/*
 * One operation that receives a view, by its id, together with a view name to apply.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Thread Safe
/// </summary>
public interface IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater
{
    void UpdateViewName(ViewId viewId, string viewName);
}
