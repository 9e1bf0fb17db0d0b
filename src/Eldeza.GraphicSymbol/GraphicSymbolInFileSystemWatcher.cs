/*
 * Watches the model and program symbol folders for .dwg files and turns file system notifications
 * into broker events. Creation, a change, or a rename to a .dwg name publishes a metadata-missing
 * event with the file path and its metadata folder. Deletion, and the old name in a rename,
 * publish a removal event. Handlers and disposal share one lock, so notifications are processed
 * one at a time.
 */
using System.Collections.Generic;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.GraphicSymbol.EventArgs;
using Prisarix.Scaffolding;
using System;

namespace Eldeza.GraphicSymbol;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class GraphicSymbolInFileSystemWatcher : Disposable
{
	private const string DwgExtension = ".dwg";
	/// <summary>
	/// Change notifications for one path that arrive within this many milliseconds of the last
	/// recorded one are dropped.
	/// </summary>
	private const int DateTimeToleranceInMilliseconds = 200;

	private readonly IGraphicSymbolFolderProvider _folderProvider;
	private readonly IConcurrentEventPublisher _eventPublisher;

	private readonly IReadOnlyList<FileSystemWatcher> _watchers;
	private readonly Dictionary<string, DateTime> _lastChangeTimeCache = new Dictionary<string, DateTime>();
	private readonly object _syncRoot = new object();
	private bool _disposed;

	/// <summary>
	/// Создает экземпляр <see cref="GraphicSymbolInFileSystemWatcher"/>
	/// </summary>
	/// <param name="folderProvider">Поставщик папки с условными графическими обозначениями.</param>
	/// <param name="eventPublisher">Публикатор событий.</param>
	public GraphicSymbolInFileSystemWatcher(IGraphicSymbolFolderProvider folderProvider,
		IConcurrentEventPublisher eventPublisher)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));

		_folderProvider = folderProvider;
		_eventPublisher = eventPublisher;
		_watchers = new List<FileSystemWatcher>
		{
			CreateWatcher(folderProvider.ModelFolder),
			CreateWatcher(folderProvider.ProgramFolder),
		};
	}

	/// <summary>
	/// Создает FileSystemWatcher для указанной папки, настраивает отслеживание изменений и регистрирует обработчики событий.
	/// Если папка не существует, то она создается.
	/// </summary>
	/// <param name="folder">Путь к отслеживаемой папке</param>
	/// <returns>FileSystemWatcher для указанной папки</returns>
	private FileSystemWatcher CreateWatcher(string folder)
	{
		// FileSystemWatcher throws for a directory that does not exist, so the folder is created
		// first.
		if (!Directory.Exists(folder))
		{
			Directory.CreateDirectory(folder);
		}

		FileSystemWatcher watcher = new FileSystemWatcher(folder)
		{
			NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite,
			Filter = GraphicSymbolConstants.DwgPattern
		};

		watcher.Changed += OnChanged;
		watcher.Created += OnChanged;
		watcher.Renamed += OnRenamed;
		watcher.Deleted += OnDeleted;

		watcher.EnableRaisingEvents = true;

		return watcher;
	}

	private void OnChanged(object source, FileSystemEventArgs e)
	{
		lock (_syncRoot)
		{
			if (_disposed)
				return;

			var path = e.FullPath;

			// A change may be reported for a file that is already gone. Such reports are ignored
			// here, because deletion is reported separately.
			if (!File.Exists(path))
			{
				return;
			}

			var now = DateTime.Now;

			// Example: after a publish at 12:00:00.000, a second notification at .150 differs by
			// 150 ms and is dropped without updating the time. A third at .250 then differs by 250
			// ms and is published.
			if (_lastChangeTimeCache.TryGetValue(path, out var value)
				&& EqualsWithTolerance(value, now))
			{
				return;
			}

			_lastChangeTimeCache[path] = now;

			PublishGraphicSymbolMetaDataMissingEvent(path);
		}
	}

	private void OnRenamed(object source, RenamedEventArgs e)
	{
		lock (_syncRoot)
		{
			if (_disposed)
				return;

			var newPath = e.FullPath;
			var oldPath = e.OldFullPath;

			// Removal is announced for the old name whatever the new name is, so renaming a file
			// away from .dwg looks like a deletion.
			PublishGraphicSymbolRemovedEvent(oldPath);

			_lastChangeTimeCache.Remove(oldPath);

			var extension = Path.GetExtension(newPath);

			if (!DwgExtension.Equals(extension, StringComparison.OrdinalIgnoreCase))
				return;

			if (!File.Exists(newPath))
				return;

			// Recording the time suppresses a change notification for the new name that arrives
			// within 200 ms of the rename.
			_lastChangeTimeCache[newPath] = DateTime.Now;

			PublishGraphicSymbolMetaDataMissingEvent(newPath);
		}
	}

	private void OnDeleted(object source, FileSystemEventArgs e)
	{
		lock (_syncRoot)
		{
			if (_disposed)
				return;

			var path = e.FullPath;

			// Forgetting the time lets a file recreated at once under the same name be published
			// without delay.
			_lastChangeTimeCache.Remove(path);

			PublishGraphicSymbolRemovedEvent(path);
		}
	}

	private static bool EqualsWithTolerance(DateTime currentWriteTime, DateTime lastWriteTime)
	{
		return Math.Abs((currentWriteTime - lastWriteTime).TotalMilliseconds) <= DateTimeToleranceInMilliseconds;
	}
	
	private void PublishGraphicSymbolMetaDataMissingEvent(string path)
	{
		var metadataPath = _folderProvider.GetMetadataFolder(path);
		
		GraphicSymbolMetaDataMissingEventArgs eventMessage = new GraphicSymbolMetaDataMissingEventArgs(path, metadataPath);
		_eventPublisher.Publish(typeof(object), eventMessage);
	}

	private void PublishGraphicSymbolRemovedEvent(string path)
	{
		GraphicSymbolRemovedEventArgs eventMessage =
			new GraphicSymbolRemovedEventArgs(path);
		_eventPublisher.Publish(typeof(object), eventMessage);
	}

	protected override void FreeManagedResources()
	{
		// Taking the handlers' lock and setting _disposed makes any notification still waiting on
		// the lock return without publishing.
		lock (_syncRoot)
		{
			foreach (var watcher in _watchers)
			{
				watcher.Changed -= OnChanged;
				watcher.Created -= OnChanged;
				watcher.Renamed -= OnRenamed;
				watcher.Deleted -= OnDeleted;
				watcher.Dispose();
			}

			_disposed = true;
		}
	}
}
