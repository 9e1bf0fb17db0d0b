using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ProductSelectionSet;

/// <summary>
/// The set of selected objects of each view, kept for the application.
/// </summary>
public interface IConcurrentSelectionSetMap
{
    bool TryGetSelectionSet(ViewId viewId, out ConstantSet<InstanceId> selectionSet);

    /// <summary>
    /// The views whose selection is not empty.
    /// </summary>
    IReadOnlyCollection<ViewId> GetViewsWithSelection();

    void Update(ViewId viewId, ConstantSet<InstanceId> selectionSet);

    void Clear();
}
