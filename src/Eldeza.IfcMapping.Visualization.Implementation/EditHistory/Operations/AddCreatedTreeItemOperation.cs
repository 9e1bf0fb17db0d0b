/*
 * Base for undoable edits that attach a newly created child node to a parent tree item. The type
 * constraint requires the parent to be a FilteringTreeListBoxItem of the child's type. Subclasses
 * fix the concrete pairing of parent and child.
 */
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;

internal abstract class AddCreatedTreeItemOperation<TParent, TChild> : IEditOperation
    where TParent : FilteringTreeListBoxItem<TChild>
    where TChild : FilteringTreeViewItemNode
{
    private readonly TParent _parentTreeItem;
    private readonly TChild _childTreeItem;

    protected AddCreatedTreeItemOperation(TParent parentTreeItem, TChild childTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(childTreeItem);
        Guard.ThrowIf.Argument.IsNull(parentTreeItem);

        _parentTreeItem = parentTreeItem;
        _childTreeItem = childTreeItem;
    }

    public void Do()
    {
        // Appends the child through the parent's AddItem. Position is left to the parent.
        _parentTreeItem.AddItem(_childTreeItem);
    }

    public void Undo()
    {
        // Removes the same child instance that Do added.
        _parentTreeItem.Remove(_childTreeItem);
    }
}
