namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// An item of the project explorer tree that the tree's context menu commands act on.
/// </summary>
public interface IProjectExplorerTreeItem
{
}
