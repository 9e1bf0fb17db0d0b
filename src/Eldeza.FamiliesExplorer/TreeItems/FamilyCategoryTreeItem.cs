/*
 * Tree node for a family category, labelled by name, whose children are FamilyTreeItem nodes.
 */
namespace Eldeza.FamiliesExplorer.TreeItems;

using Eldeza.Windows.Input.TreeViewItem;

public sealed class FamilyCategoryTreeItem : FilteringTreeListBoxItem<FamilyTreeItem>, IFamilyExplorerTreeItem
{
    public FamilyCategoryTreeItem(string name)
        : base(name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
    }
}
