/*
 * Context menu executor for project explorer view items that sends a derived class's command
 * string to the view's drawing. CanExecute accepts only items with space DWG view data that pass
 * the IsSupportedViewData hook and whose category is neither non-model nor constructions.
 * ExecuteAsync passes the item and Command to the shared executor and returns an already completed
 * task.
 */
using System;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Common.Guard;

namespace Eldeza.CadCommands.Utils;

public abstract class SpaceViewCadCommandContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;

    protected SpaceViewCadCommandContextMenuCommandExecutor(
        IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
    }

    /// <summary>
    /// Passed unchanged to SendCommandToViewDocument, which formats it before sending.
    /// </summary>
    protected abstract string Command { get; }

    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        if (item.ViewData is not ISpaceDwgViewData viewData) return false;

        return IsSupportedViewData(viewData) &&
            item.Category.IsNonModel() == false &&
            item.Category.Equals(BuiltInCategories.Constructions) == false;
    }

    /// <summary>
    /// Accepts every space DWG view by default; derived executors override it to narrow the set.
    /// </summary>
    protected virtual bool IsSupportedViewData(ISpaceDwgViewData viewData)
    {
        return true;
    }
    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        _commandFromProjectExplorerExecutor.SendCommandToViewDocument(item, Command);
        return Task.CompletedTask;
    }
}
