/*
 * Stores the latest selection set of instance ids for each view in a concurrent dictionary, where
 * each update replaces a view's whole set.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix;

namespace Eldeza.ProductSelectionSet;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSelectionSetMap: IConcurrentSelectionSetMap
{
    private readonly ConcurrentDictionary<ViewId, ConstantSet<InstanceId>> _viewToSelectionSetMap =
    new ConcurrentDictionary<ViewId, ConstantSet<InstanceId>>();

    public bool TryGetSelectionSet(ViewId viewId, out ConstantSet<InstanceId> selectionSet) =>
      _viewToSelectionSetMap.TryGetValue(viewId, out selectionSet);

    /// <summary>
    /// Views whose stored set has a Count of zero are skipped, and the result is a list copied at
    /// the time of the call.
    /// </summary>
    public IReadOnlyCollection<ViewId> GetViewsWithSelection() =>
      _viewToSelectionSetMap.Where(pair => pair.Value.Count != default).Select(pair => pair.Key).ToList();

    public void Update(ViewId viewId, ConstantSet<InstanceId> selectionSet)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(selectionSet.IsValid, nameof(selectionSet));
        // The update delegate ignores the old value, so the newest set always replaces it.
        _viewToSelectionSetMap.AddOrUpdate(viewId, selectionSet, (_, _) => selectionSet);
    }

    public void Clear() => _viewToSelectionSetMap.Clear();
}
