/*
 * Runs table view rebuilds one after another on the thread pool by chaining each request onto the
 * tail task under a lock. Each request gets a new tag from an interlocked counter and returns at
 * once. The queued rebuild later publishes either a built table or a source-not-found result, both
 * under IProductTableViewChanged. Disposal cancels the shared token, waits for the tail of the
 * chain, then disposes the token source.
 */
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Rebuilds table views' tables one request after another in the background: the view's content, its row tree and the
/// table built of it, published with the request's tag. A view whose content or tree is not ready yet gets no result:
/// the content's change (<see cref="ProductTableViewChangedEventArgs"/>) makes its view model enqueue it again.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewRebuildController : IConcurrentTableViewRebuildController, IAsyncDisposable
{
    private readonly IConcurrentTableViewContentProvider _contentProvider;
    private readonly IConcurrentTableViewTreeStructureProvider _treeStructureProvider;
    private readonly IConcurrentDataTableForTableViewBuilder _dataTableBuilder;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly CancellationTokenSource _cancellation = new();
    private readonly object _syncRoot = new();
    /// <summary>
    /// Tail of the rebuild chain; it starts completed, so the first request runs at once.
    /// </summary>
    private Task _rebuilds = Task.CompletedTask;
    /// <summary>
    /// Raised with Interlocked so that concurrent callers get distinct tags; the first tag is 1.
    /// </summary>
    private int _lastTag;

    public ConcurrentTableViewRebuildController(
        IConcurrentTableViewContentProvider contentProvider,
        IConcurrentTableViewTreeStructureProvider treeStructureProvider,
        IConcurrentDataTableForTableViewBuilder dataTableBuilder,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(contentProvider, nameof(contentProvider));
        Guard.ThrowIf.Argument.IsNull(treeStructureProvider, nameof(treeStructureProvider));
        Guard.ThrowIf.Argument.IsNull(dataTableBuilder, nameof(dataTableBuilder));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        _contentProvider = contentProvider;
        _treeStructureProvider = treeStructureProvider;
        _dataTableBuilder = dataTableBuilder;
        _eventPublisher = eventPublisher;
    }

    public TableViewRebuildTag EnqueueTableViewForRebuild(ViewId viewId)
    {
        // The tag is taken before the lock, so two concurrent callers can be queued in the
        // opposite order to their tags.
        var tag = new TableViewRebuildTag(Interlocked.Increment(ref _lastTag));
        var cancellationToken = _cancellation.Token;
        lock (_syncRoot)
        {
            // The lock makes reading and replacing the tail one step, so no continuation is lost.
            // TaskContinuationOptions.None lets the next rebuild run even after the previous one
            // faults.
            _rebuilds = _rebuilds.ContinueWith(_ => Rebuild(viewId, tag, cancellationToken), cancellationToken,
                TaskContinuationOptions.None, TaskScheduler.Default);
        }

        return tag;
    }

    private void Rebuild(ViewId viewId, TableViewRebuildTag tag, CancellationToken cancellationToken)
    {
        var content = _contentProvider.GetContent(viewId);
        if (!content.TryGetValue(out var tableViewContent))
        {
            // Only removed or hidden sources publish a result; NotReady and any other status
            // publish nothing.
            if (content.Status is TableViewStatus.RemovedBySourceModel or TableViewStatus.HiddenBySourceModel)
            {
                _eventPublisher.Publish(typeof(IProductTableViewChanged), TableViewRebuildResultEventArgs.SourceNotFound(tag, content.Status));
            }

            return;
        }

        // A tree that is not ready yet publishes nothing either.
        if (!_treeStructureProvider.CalculateTreeStructure(tableViewContent, cancellationToken).TryGetValue(out var tree))
        {
            return;
        }

        var dataTable = _dataTableBuilder.Build(tree, cancellationToken);
        _eventPublisher.Publish(typeof(IProductTableViewChanged), TableViewRebuildResultEventArgs.Built(tag, tree.TableViewProfile, dataTable));
    }

    public async ValueTask DisposeAsync()
    {
        // Cancelling first keeps queued rebuilds that have not started from running.
        _cancellation.Cancel();
        Task rebuilds;
        lock (_syncRoot)
        {
            rebuilds = _rebuilds;
        }

        // A cancelled or failed rebuild ends the wait as well.
        await Task.WhenAny(rebuilds).ConfigureAwait(false);

        // The source is disposed only after the wait, once the tail has ended.
        _cancellation.Dispose();
    }
}
