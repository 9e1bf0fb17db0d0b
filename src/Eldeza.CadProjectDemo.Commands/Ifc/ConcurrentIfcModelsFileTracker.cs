/*
 * Keeps one file watcher per imported IFC project on that model's file and turns file-system
 * activity into IfcModelFileStateInvalidatedEventArgs on the event broker, which the
 * outdated-model notifier handles by rechecking the file. Watchers are created for every stored
 * model at construction and replaced whenever a model-info update arrives. Each registration also
 * publishes an invalidation, so the file state is rechecked at once. Watcher errors and creation
 * failures become warning notifications instead. The watcher map is guarded by _syncRoot in the
 * update handler and during disposal.
 */
using Eldeza.CadProjectDemo.Commands.Ifc.EventArgs;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;
using System.Threading.Tasks;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcModelsFileTracker :
	BaseDisposable,
	IConcurrentEventSubscriber<object, IfcModelInfoUpdatedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
	private readonly IConcurrentEventPublisher _eventPublisher;
	private readonly IConcurrentFileWatcherFactory _watcherFactory;

	private readonly object _syncRoot = new();
	/// <summary>
	/// A project whose watcher could not be created has no entry here.
	/// </summary>
	private readonly Dictionary<ImportedIfcProjectId, IFileWatcher> _registeredWatchers = new();

	public ConcurrentIfcModelsFileTracker(
		IConcurrentIfcModelInfoStorage storage,
		IConcurrentFileWatcherFactory watcherFactory,
		IConcurrentEventPublisher eventPublisher)
	{
		Guard.ThrowIf.Argument.IsNull(storage);
		Guard.ThrowIf.Argument.IsNull(watcherFactory);
		Guard.ThrowIf.Argument.IsNull(eventPublisher);

		_watcherFactory = watcherFactory;
		_eventPublisher = eventPublisher;

		foreach (var info in storage.GetStoredInfos())
		{
			RegisterFileWatcher(info);
		}
	}

	public Task OnRaise(EventPack<IfcModelInfoUpdatedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		lock (_syncRoot)
		{
			foreach (var message in pack)
			{
				RegisterFileWatcher(message.EventArgs.Info);
			}
		}

		return Task.CompletedTask;
	}

	private void RegisterFileWatcher(IfcModelInfo ifcModelInfo)
	{
		// The previous watcher is disposed first, so a changed file path does not leave the old
		// file watched. For a new project, Remove finds nothing.
		if (_registeredWatchers.Remove(ifcModelInfo.IfcProjectId, out var fileWatcher))
		{
			fileWatcher.Dispose();
		}

		TryCreateAndRegisterFileWatcher(ifcModelInfo);
		// Published even when watcher creation failed, so the notifier still re-evaluates the
		// file, for example to report it as missing.
		PublishIfcModelFileStateInvalidated(ifcModelInfo.IfcProjectId);
	}

	private void TryCreateAndRegisterFileWatcher(IfcModelInfo ifcModelInfo)
	{
		var ifcModelId = ifcModelInfo.IfcProjectId;
		var filePath = ifcModelInfo.FilePath.FullPath;

		try
		{
			// If the factory throws, nothing is stored, and whatever the exception, the warning
			// shown is the directory-unavailable one.
			var fileWatcher = _watcherFactory.Create(filePath, CreateCallbacks(ifcModelId, filePath));
			_registeredWatchers[ifcModelId] = fileWatcher;
		}
		catch (Exception)
		{
			_eventPublisher.PublishNotification(
				Strings.IfcModelDirectoryUnavailable(filePath),
				NotificationLevel.Warning);
		}
	}

	private FileWatcherCallbacks CreateCallbacks(ImportedIfcProjectId projectId, string filePath)
	{
		// All three change callbacks publish the same invalidation. The notifier rereads the file
		// state itself, so it does not matter which kind of change occurred.
		return new FileWatcherCallbacks(
			() => PublishIfcModelFileStateInvalidated(projectId),
			() => PublishIfcModelFileStateInvalidated(projectId),
			() => PublishIfcModelFileStateInvalidated(projectId),
			(error) => OnWatcherError(projectId, filePath, error));
	}

	private void OnWatcherError(ImportedIfcProjectId projectId, string filePath, FileWatcherError error)
	{
		switch (error)
		{
			// An overflow means change events were lost, so a full recheck is requested instead of
			// a warning.
			case FileWatcherError.EventBufferOverflow:
				PublishIfcModelFileStateInvalidated(projectId);
				break;

			case FileWatcherError.DirectoryUnavailable:
				_eventPublisher.PublishNotification(
					Strings.IfcModelDirectoryUnavailable(filePath),
					NotificationLevel.Warning);
				break;

			case FileWatcherError.Unknown:
			default:
				_eventPublisher.PublishNotification(
					Strings.IfcFileTrackingError(filePath),
					NotificationLevel.Warning);
				break;
		}
	}

	private void PublishIfcModelFileStateInvalidated(ImportedIfcProjectId projectId)
	{
		var eventArgs = new IfcModelFileStateInvalidatedEventArgs(projectId);
		// The typeof(object) sender matches the object sender type declared by the subscribers.
		_eventPublisher.Publish(typeof(object), eventArgs);
	}

	/// <summary>
	/// Disposes every registered watcher. The map itself is left as it is.
	/// </summary>
	protected override void FreeManagedResources()
	{
		lock (_syncRoot)
		{
			foreach (var watcher in _registeredWatchers.Values)
			{
				watcher.Dispose();
			}
		}
	}
}
