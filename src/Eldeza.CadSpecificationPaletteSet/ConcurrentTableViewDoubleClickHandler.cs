/*
 * Reacts to clicks on project explorer items. For each clicked item whose view data is table view
 * data, it asks the table view manager to show that item's table view. It finishes all work
 * synchronously.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentTableViewDoubleClickHandler
    : IConcurrentEventSubscriber<ITableViewData, ViewItemClickEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentTableViewManager _tableViewManager;

    public ConcurrentTableViewDoubleClickHandler(IConcurrentTableViewManager tableViewManager)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewManager, nameof(tableViewManager));

        _tableViewManager = tableViewManager;
    }

    public Task OnRaise(EventPack<ViewItemClickEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        // Every message in the pack is checked. Items with other view data are skipped silently,
        // so a pack without table view items does nothing and still returns a completed task.
        foreach (EventMessage<ViewItemClickEventArgs> message in pack)
        {
            ViewItem viewItem = message.EventArgs.ViewItem;
            if (viewItem.ViewData is ITableViewData)
            {
                _tableViewManager.ShowTableViewFor(viewItem.Id);
            }
        }

        return Task.CompletedTask;
    }
}
