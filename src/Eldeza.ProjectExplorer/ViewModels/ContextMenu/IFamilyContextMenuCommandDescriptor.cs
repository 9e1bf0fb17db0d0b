using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Describes a context menu command of the families tree's items.
/// </summary>
public interface IFamilyContextMenuCommandDescriptor : IContextMenuCommandDescriptor<FamilyTreeItem>
{
}
