/*
 * Routes instance-change notifications to the scene update controllers of the views that show
 * those instances. Two maps are filled independently: instance to views, and view to controller. A
 * notification looks up the views of each instance and then each view's controller. All reads and
 * writes of both maps take _syncRoot, including the whole notification pass, so controllers are
 * called while the lock is held.
 */
using System.Collections.Immutable;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.CadViewDocuments.Synchronization;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewDataSynchronizer : IConcurrentDwgViewDataSynchronizer
{
	private readonly object _syncRoot = new();

	private readonly Dictionary<InstanceId, HashSet<ViewId>> _objectViews = new();
	private readonly Dictionary<ViewId, IConcurrentSceneUpdateController> _sceneUpdateControllers = new();

	public ConcurrentDwgViewDataSynchronizer(IReadOnlyList<IConcurrentInstanceUpdateNotifier> instanceUpdateNotifiers)
	{
		Guard.ThrowIf.Argument.IsNull(instanceUpdateNotifiers);

		foreach (var notifier in instanceUpdateNotifiers.ToReadOnly())
		{
			// Every injected notifier gets the same handler, so a change reported by any of them
			// reaches all the views mapped to that instance.
			notifier.InstancesChanged += (_, ids) => { NotifyDocumentControllers(ids); };
		}
	}

	public void AddViewForObject(InstanceId targetObjectId, ViewId documentId)
	{
		lock (_syncRoot)
		{
			// The first view for an instance creates its set; adding the same view twice leaves
			// one entry.
			_objectViews.GetOrAdd(targetObjectId, () => new HashSet<ViewId>()).Add(documentId);
		}
	}

	public void RemoveViewForObject(InstanceId targetObjectId, ViewId documentId)
	{
		lock (_syncRoot)
		{
			if (!_objectViews.TryGetValue(targetObjectId, out var viewsForObject))
			{
				return;
			}

			viewsForObject.Remove(documentId);

			if (viewsForObject.Any())
			{
				return;
			}

			// Removing the emptied set keeps _objectViews free of instances with no views.
			_objectViews.Remove(targetObjectId);
		}
	}

	public void RemoveViewForAllObjects(ViewId documentId)
	{
		lock (_syncRoot)
		{
			var instancesToRemove = new List<InstanceId>();
			foreach (var pair in _objectViews)
			{
				// The keys are collected and removed after the loop because changing a Dictionary
				// while enumerating it throws.
				if (pair.Value.Remove(documentId) && !pair.Value.Any())
				{
					instancesToRemove.Add(pair.Key);
				}
			}

			foreach (var instance in instancesToRemove)
			{
				_objectViews.Remove(instance);
			}
		}
	}

	public void AddSceneUpdateController(ViewId documentId,
		IConcurrentSceneUpdateController updateController)
	{
		Guard.ThrowIf.Argument.IsNull(updateController);

		lock (_syncRoot)
		{
			// Dictionary.Add throws ArgumentException if the view already has a controller, so the
			// old one must be removed first.
			_sceneUpdateControllers.Add(documentId, updateController);
		}
	}

	public void RemoveSceneUpdateController(ViewId documentId)
	{
		lock (_syncRoot)
		{
			_sceneUpdateControllers.Remove(documentId);
		}
	}

	private void NotifyDocumentControllers(ConstantSet<InstanceId> instanceIds)
	{
		lock (_syncRoot)
		{
			foreach (var instanceId in instanceIds)
			{
				if (!_objectViews.TryGetValue(instanceId, out var views))
				{
					continue;
				}

				foreach (var viewId in views)
				{
					// A view that is mapped but has no controller is skipped. The notification is
					// dropped and not replayed when a controller is added later.
					if (!_sceneUpdateControllers.TryGetValue(viewId, out var controller))
					{
						continue;
					}

					controller.ScheduleUpdateDataAndRedrawInstance(instanceId);
				}
			}
		}
	}
}
