using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Describes a context menu command of the project explorer tree's items.
/// </summary>
public interface IProjectExplorerTreeItemContextMenuCommandDescriptor : IContextMenuCommandDescriptor<IProjectExplorerTreeItem>
{
}
