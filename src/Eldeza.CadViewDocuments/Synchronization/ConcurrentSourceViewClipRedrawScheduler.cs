/*
 * Finds every clip instance that shows a given source view, directly or through a chain of clips,
 * and raises InstancesChanged once with all of them. The search is breadth-first over cached clip
 * references. Each visited view's clips lead to their host views, which are then searched in turn.
 * Clips that the host's cyclic-dependency data marks as cyclic are neither reported nor followed.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewDocuments.Synchronization;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSourceViewClipRedrawScheduler : IConcurrentInstanceUpdateNotifier,
	IConcurrentSourceViewClipRedrawScheduler
{
	private readonly IConcurrentDataCache<ISourceViewClipReferencesData> _sourceViewClipReferencesCache;
	private readonly IConcurrentDataCache<IViewClipReferenceCyclicDependenciesData> _cyclicDependenciesCache;

	public ConcurrentSourceViewClipRedrawScheduler(
		IConcurrentDataCache<ISourceViewClipReferencesData> sourceViewClipReferencesCache,
		IConcurrentDataCache<IViewClipReferenceCyclicDependenciesData> cyclicDependenciesCache)
	{
		Guard.ThrowIf.Argument.IsNull(sourceViewClipReferencesCache);
		Guard.ThrowIf.Argument.IsNull(cyclicDependenciesCache);

		_sourceViewClipReferencesCache = sourceViewClipReferencesCache;
		_cyclicDependenciesCache = cyclicDependenciesCache;
	}

	public event EventHandler<ConstantSet<InstanceId>>? InstancesChanged;

	public void RequestRedrawForSourceView(ViewId sourceViewId)
	{
		var instanceIdBuilder = ConstantSet.CreateBuilder<InstanceId>(0);

		// Seeding the set with the source view means each view is enqueued at most once, so the
		// loop ends even when references form a loop. Example: source A is clipped into B as c1,
		// and B into C as c2. The search visits A and adds c1, visits B and adds c2, then finds no
		// data for C. The event carries {c1, c2}.
		var processedViews = new HashSet<ViewId> { sourceViewId };
		var queue = new Queue<ViewId>();

		queue.Enqueue(sourceViewId);
		while (queue.Count > 0)
		{
			var currentViewId = queue.Dequeue();
			// A view with no cached clip references adds nothing and ends that branch.
			if (!_sourceViewClipReferencesCache.TryGetCachedData(currentViewId.AsUntyped(), out var clipReferences))
			{
				continue;
			}

			foreach (var clipReference in clipReferences.Clips)
			{
				if (IsClipInCycle(clipReference.HostViewId, currentViewId))
				{
					continue;
				}

				instanceIdBuilder.Add(clipReference.ClipInstanceId);

				if (processedViews.Add(clipReference.HostViewId))
				{
					queue.Enqueue(clipReference.HostViewId);
				}
			}
		}

		var instanceIds = instanceIdBuilder.MoveToConstant();
		// No event is raised when nothing was found.
		if (instanceIds.IsEmpty)
		{
			return;
		}

		InstancesChanged?.Invoke(this, instanceIds);
	}

	private bool IsClipInCycle(ViewId hostViewId, ViewId sourceViewId)
	{
		if (_cyclicDependenciesCache.TryGetCachedData(hostViewId.AsUntyped(), out var cyclicDependencies))
		{
			return cyclicDependencies.CyclicSourceViewIds.Contains(sourceViewId);
		}

		// A host with no cached cyclic data is treated as having no cycles.
		return false;
	}
}
