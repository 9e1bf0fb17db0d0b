using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// Gives the product instances the open view's drawing shows, for an export limited to what is visible.
/// </summary>
public interface IVisibleProductInstancesSelector
{
    ConstantSet<InstanceId> GetVisibleProductInstancesIds();
}
