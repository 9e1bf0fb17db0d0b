/*
 * Adds a created class translation rule tree item under a profile version tree item as an undoable
 * edit. The base class does the work: Do appends the child and Undo removes that same instance.
 */
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;

internal sealed class AddCreatedClassTranslationRuleTreeItemOperation : AddCreatedTreeItemOperation<IfcMappingProfileVersionTreeItem, IfcMappingProfileClassTranslationRuleTreeItem>
{
    public AddCreatedClassTranslationRuleTreeItemOperation(
        IfcMappingProfileVersionTreeItem parentTreeItem,
        IfcMappingProfileClassTranslationRuleTreeItem childTreeItem)
        : base(parentTreeItem, childTreeItem)
    {
        // The base constructor runs first and makes the same checks, so a null is reported there.
        Guard.ThrowIf.Argument.IsNull(childTreeItem);
        Guard.ThrowIf.Argument.IsNull(parentTreeItem);
    }
}
