using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Gives a table view's content from the project's table view content cache; asking for a view
/// adds its entry, which the cache controllers then fill, so the content is NotReady until they do.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewContentProvider : IConcurrentTableViewContentProvider
{
    private readonly IConcurrentDataCacheWithCreation<TableViewContent> _contentCacheAccess;

    public ConcurrentTableViewContentProvider(IConcurrentDataCacheWithCreation<TableViewContent> contentCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(contentCacheAccess);

        _contentCacheAccess = contentCacheAccess;
    }

    /// <summary>
    /// The cached content of the view, or NotReady while its entry holds no data yet.
    /// </summary>
    public TableViewResult<TableViewContent> GetContent(ViewId viewId)
    {
        var entry = _contentCacheAccess.GetOrAddDataCacheEntry(viewId.AsUntyped());

        return entry.TryGetData(out var content)
            ? TableViewResult<TableViewContent>.Available(content)
            : TableViewResult<TableViewContent>.Unavailable(TableViewStatus.NotReady);
    }
}
