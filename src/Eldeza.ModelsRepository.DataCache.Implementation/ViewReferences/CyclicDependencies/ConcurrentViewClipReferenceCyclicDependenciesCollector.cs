/*
 * Keeps the latest source views and display name reported for each view in a project and, after
 * every change, reruns cycle detection over the whole graph while holding one lock. For each view
 * found on a cycle it builds a per-view cycle record and reuses the cached entry when
 * ContainsSameDataAs reports equal data. Views that stopped being cyclic have their per-view data
 * cleared. A project-wide record listing the current entries is then pushed under the server
 * repository's id. OnViewChanged and ForgetView are the public entry points, and both hold
 * _syncRoot for the whole recompute.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewClipReferenceCyclicDependenciesCollector :
    IConcurrentViewClipReferenceCyclicDependenciesCollector
{
    readonly IConcurrentServerRepository _serverRepository;

    readonly IConcurrentDataCacheInternal<IViewClipReferenceCyclicDependenciesData>
        _viewCyclicDependenciesCache;

    readonly IConcurrentDataCacheInternal<IProjectViewClipReferenceCyclicDependenciesData>
        _projectCyclicDependenciesCache;

    /// <summary>
    /// Latest state reported per view: the views it uses as clip sources plus its display name. It
    /// is read and written only under _syncRoot.
    /// </summary>
    readonly Dictionary<ViewId, (ConstantSet<ViewId> SourceViewIds, string DisplayName)>
        _nodesByView = [];

    readonly object _syncRoot = new();

    /// <summary>
    /// Views that had a per-view cycle entry after the previous recompute. It starts empty, so the
    /// first recompute clears nothing.
    /// </summary>
    ConstantSet<ViewId> _cyclicViewIds = ConstantSet<ViewId>.Empty;

    public ConcurrentViewClipReferenceCyclicDependenciesCollector(
        IConcurrentServerRepository serverRepository,
        IConcurrentDataCacheInternal<IViewClipReferenceCyclicDependenciesData>
            viewCyclicDependenciesCache,
        IConcurrentDataCacheInternal<IProjectViewClipReferenceCyclicDependenciesData>
            projectCyclicDependenciesCache)
    {
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        Guard.ThrowIf.Argument.IsNull(viewCyclicDependenciesCache);
        Guard.ThrowIf.Argument.IsNull(projectCyclicDependenciesCache);

        _serverRepository = serverRepository;
        _viewCyclicDependenciesCache = viewCyclicDependenciesCache;
        _projectCyclicDependenciesCache = projectCyclicDependenciesCache;
    }

    public void OnViewChanged(ViewId viewId, ConstantSet<ViewId> sourceViewIds,
        string displayName)
    {
        // A default, uninitialized set is rejected. A valid empty set is accepted and means the
        // view has no outgoing references.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceViewIds.IsValid);
        Guard.ThrowIf.Argument.IsNull(displayName);

        lock (_syncRoot)
        {
            // Replaces any earlier state for the same view rather than merging the source sets.
            _nodesByView[viewId] = (sourceViewIds, displayName);
            // The recompute runs even when the reported state is unchanged, so the project record
            // is pushed again on every call.
            RecomputeAndPush();
        }
    }

    public void ForgetView(ViewId viewId)
    {
        lock (_syncRoot)
        {
            // An id that was never reported is a no-op, and nothing is recomputed or pushed for
            // it.
            if (_nodesByView.Remove(viewId))
            {
                RecomputeAndPush();
            }
        }
    }

    void RecomputeAndPush()
    {
        // Copies the current map into an immutable snapshot, so the finder works on a fixed graph.
        var sourceViewsByView = ConstantDictionary.CreateBuilder<ViewId, ConstantSet<ViewId>>(
            _nodesByView.Count);

        foreach (var (viewId, (sourceViewIds, _)) in _nodesByView)
        {
            sourceViewsByView.Add(viewId, sourceViewIds);
        }

        var cyclicSourceViewIdsByView = ViewClipReferenceCycleFinder
            .FindCyclicSourceViews(sourceViewsByView.MoveToConstant());

        var entries
            = new List<IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>>();
        var newCyclicViewIdsBuilder = ConstantSet.CreateBuilder<ViewId>(0);

        // Example: A has sources {B} and B has sources {A}. The finder returns A→{B} and B→{A}, so
        // each view gets its own entry naming the other.
        foreach (var (viewId, cyclicSourceViewIds) in cyclicSourceViewIdsByView)
        {
            if (_nodesByView.TryGetValue(viewId, out var node))
            {
                var cyclicSourceIdsBuilder = ConstantSet.CreateBuilder<ViewId>(0);
                var cyclicSourceNamesBuilder = ConstantSet.CreateBuilder<string>(0);

                foreach (var sourceViewId in cyclicSourceViewIds)
                {
                    // Sources without a recorded node are skipped, so the id set only holds
                    // reported views. Two sources with the same display name collapse into one
                    // name in the name set.
                    if (_nodesByView.TryGetValue(sourceViewId, out var sourceNode))
                    {
                        cyclicSourceIdsBuilder.Add(sourceViewId);
                        cyclicSourceNamesBuilder.Add(sourceNode.DisplayName);
                    }
                }

                var data = new ViewClipReferenceCyclicDependenciesData(
                    node.DisplayName,
                    cyclicSourceIdsBuilder.MoveToConstant(),
                    cyclicSourceNamesBuilder.MoveToConstant());

                newCyclicViewIdsBuilder.Add(viewId);
                // Reusing an unchanged entry means the project list can hold the same entry
                // objects as before, and no new per-view push is made for them.
                entries.Add(PushOrReuseEntry(viewId, data));
            }
        }

        var newCyclicViewIds = newCyclicViewIdsBuilder.MoveToConstant();

        // A view that was cyclic last time but is not now has its per-view data cleared, so an old
        // cycle report does not remain in the cache.
        foreach (var previouslyCyclic in _cyclicViewIds)
        {
            if (!newCyclicViewIds.Contains(previouslyCyclic))
            {
                _viewCyclicDependenciesCache.ClearData(previouslyCyclic.AsUntyped());
            }
        }

        _cyclicViewIds = newCyclicViewIds;

        // Pushed on every recompute, including when no cycles remain, in which case the entry list
        // is empty.
        _projectCyclicDependenciesCache.PushData(
            _serverRepository.RepositoryId,
            new ProjectViewClipReferenceCyclicDependenciesData(entries));
    }

    /// <summary>
    /// Returns the existing entry when it holds data equal to the new data, comparing target name,
    /// source ids and source names. Otherwise it pushes the new data for the view and returns the
    /// entry that PushData gives back.
    /// </summary>
    IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> PushOrReuseEntry(ViewId viewId,
        IViewClipReferenceCyclicDependenciesData data)
    {
        if (_viewCyclicDependenciesCache.TryGetCacheEntry(viewId.AsUntyped(),
                out var current)
            && current.ContainsSameDataAs(data))
        {
            return current;
        }

        return _viewCyclicDependenciesCache.PushData(viewId.AsUntyped(), data);
    }
}
