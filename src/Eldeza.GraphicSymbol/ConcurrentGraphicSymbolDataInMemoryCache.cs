/*
 * Keeps graphic symbol data in memory, keyed by full file path. Metadata-update events pull fresh
 * data from the file cache and store it, and removal events drop entries. Each stored, replaced or
 * removed entry is announced through the publisher with the new data (null on removal) and the old
 * hierarchy and path. Replaced and removed entries have their images disposed, and so do all
 * remaining entries when the cache is disposed.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol.EventArgs;
using Prisarix.Scaffolding;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Кеш условных графических обозначений в памяти.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentGraphicSymbolDataInMemoryCache : BaseDisposable,
	IConcurrentGraphicSymbolDataInMemoryCache,
	IConcurrentEventSubscriber<object, GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
	IConcurrentEventSubscriber<object, GraphicSymbolRemovedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
	private readonly IGraphicSymbolGlobalFileCache _provider;
	private readonly IConcurrentEventPublisher _publisher;
	private readonly IGraphicSymbolFolderProvider _folderProvider;

	/// <summary>
	/// Keys are the strings GetFullPath produces, so a relative and an absolute spelling of the
	/// same model file share one entry.
	/// </summary>
	private readonly ConcurrentDictionary<string, GraphicSymbolData> _cache = new ConcurrentDictionary<string, GraphicSymbolData>();

	public ConcurrentGraphicSymbolDataInMemoryCache(IGraphicSymbolGlobalFileCache provider,
		IConcurrentEventPublisher publisher,
		IGraphicSymbolFolderProvider folderProvider)
	{
		Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
		Guard.ThrowIf.Argument.IsNull(publisher, nameof(publisher));
		Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));

		_provider = provider;
		_publisher = publisher;
		_folderProvider = folderProvider;
	}

	public IReadOnlyList<GraphicSymbolData> Provide()
	{
		// The list is a copy of the values at this moment, so later changes to the cache do not
		// alter it.
		return _cache.Values
			.ToList();
	}

	public bool TryGetGraphicSymbolByPath(string path, [MaybeNullWhen(false)] out GraphicSymbolData data)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));

		var fullPath = GetFullPath(path);

		return _cache.TryGetValue(fullPath, out data);
	}

	public void AddOrUpdate(GraphicSymbolData data)
	{
		Guard.ThrowIf.Argument.IsNull(data, nameof(data));

		var fullPath = GetFullPath(data.Path.Path);
		// Both stay null when the key was new, which tells subscribers the event is an addition
		// rather than a replacement.
		string? oldHierarchy = null;
		string? oldPath = null;

		_cache.AddOrUpdate(fullPath,
			_ => data,
			(path, oldData) =>
			{
				oldHierarchy = oldData.Hierarchy;
				oldPath = path;
				// The replaced entry's bitmap is released here, so anyone still holding the old
				// data must not draw its image afterwards.
				oldData.Dispose();
				return data;
			});
		var eventMessage =
			new GraphicSymbolDataInMemoryCacheChangedEventArgs(data, oldHierarchy, oldPath);

		_publisher.Publish(typeof(object), eventMessage);
	}

	/// <inheritdoc />
	public Task OnRaise(EventPack<GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

		foreach (var eventMessage in pack)
		{
			// When the cached metadata or preview is older than the symbol file, TryProvide
			// returns false and the entry is left as it was.
			if (_provider.TryProvide(eventMessage.EventArgs.DocumentPath, out var data))
			{
				AddOrUpdate(data);
			}
		}

		return Task.CompletedTask;
	}

	/// <inheritdoc />
	public Task OnRaise(EventPack<GraphicSymbolRemovedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

		foreach (var eventMessage in pack)
		{
			// The event path is used as the key without GetFullPath, so only an entry stored under
			// exactly that string is removed.
			if (_cache.TryRemove(eventMessage.EventArgs.Path, out var graphicSymbolData))
			{
				var changedEventMessage =
					new GraphicSymbolDataInMemoryCacheChangedEventArgs(null, graphicSymbolData.Hierarchy, graphicSymbolData.Path.Path);
				_publisher.Publish(typeof(object), changedEventMessage);
				graphicSymbolData.Dispose();
			}
		}

		return Task.CompletedTask;
	}

	protected override void FreeManagedResources()
	{
		foreach (var value in _cache.Values)
		{
			value.Dispose();
		}
	}

	private string GetFullPath(string path)
	{
		if (Path.IsPathRooted(path))
		{
			return path;
		}

		return Path.Combine(_folderProvider.ModelFolder, path);
	}
}
