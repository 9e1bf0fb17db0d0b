/*
 * Adapts the untyped tree item executor to one concrete tree item type, so derived commands
 * implement typed CanExecute and ExecuteAsync overloads.
 */
using System.Threading.Tasks;
using System.Windows;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public abstract class ProjectExplorerTreeItemContextMenuCommandExecutor<TTreeItem> : SingleObjectContextMenuCommandExecutor<IProjectExplorerTreeItem>, IProjectExplorerTreeItemContextMenuCommandExecutor where TTreeItem : IProjectExplorerTreeItem
{
    protected abstract bool CanExecute(TTreeItem item);
    
    protected abstract Task ExecuteAsync(TTreeItem item);
    
    protected override bool CanExecute(IProjectExplorerTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // Any other item type gives false, so derived checks only ever see a TTreeItem.
        return item is TTreeItem i && CanExecute(i);
    }
    
    protected override Task ExecuteAsync(IProjectExplorerTreeItem item, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // The parent window is not passed on. An item that is not a TTreeItem throws
        // InvalidCastException here.
        return ExecuteAsync((TTreeItem) item);
    }
}
