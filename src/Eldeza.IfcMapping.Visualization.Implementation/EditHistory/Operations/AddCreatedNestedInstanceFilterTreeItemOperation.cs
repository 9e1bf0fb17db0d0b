using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;

/// <summary>
/// Adds a nested instance filter under a property filter; the child type is generic so the parent's
/// node collection accepts it.
/// </summary>
internal sealed class AddCreatedNestedInstanceFilterTreeItemOperation : AddCreatedTreeItemOperation<IfcMappingProfilePropertyFilterTreeItem, FilteringTreeViewItemNode>
{
    public AddCreatedNestedInstanceFilterTreeItemOperation(
        IfcMappingProfilePropertyFilterTreeItem parentTreeItem, 
        IfcMappingProfileInstanceFilterTreeItem childTreeItem)
        : base(parentTreeItem, childTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(childTreeItem);
        Guard.ThrowIf.Argument.IsNull(parentTreeItem);
    }
}
