using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Rebuilds table views' tables in the background (written from its callers and call logger).
/// </summary>
internal interface IConcurrentTableViewRebuildController
{
    /// <summary>
    /// Enqueues the table view's rebuild; its result is published as <see cref="TableViewRebuildResultEventArgs"/>
    /// under <see cref="IProductTableViewChanged"/>, carrying the tag returned.
    /// </summary>
    TableViewRebuildTag EnqueueTableViewForRebuild(ViewId viewId);
}
