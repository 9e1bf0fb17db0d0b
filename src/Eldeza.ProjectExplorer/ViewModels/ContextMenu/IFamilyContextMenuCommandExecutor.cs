using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Runs a context menu command of the families tree's items.
/// </summary>
public interface IFamilyContextMenuCommandExecutor : IContextMenuCommandExecutor<FamilyTreeItem>
{
}
