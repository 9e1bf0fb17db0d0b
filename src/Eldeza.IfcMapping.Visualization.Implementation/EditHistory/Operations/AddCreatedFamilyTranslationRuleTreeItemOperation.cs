/*
 * Adds a created family translation rule item under an instance translation rule item as an
 * undoable edit. The base class does the work: Do appends the child and Undo removes that same
 * instance.
 */
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;

internal sealed class AddCreatedFamilyTranslationRuleTreeItemOperation : AddCreatedTreeItemOperation<IfcMappingProfileInstanceTranslationRuleTreeItem, IfcMappingProfileFamilyTranslationRuleTreeItem>
{
    public AddCreatedFamilyTranslationRuleTreeItemOperation(
        IfcMappingProfileInstanceTranslationRuleTreeItem parentTreeItem,
        IfcMappingProfileFamilyTranslationRuleTreeItem childTreeItem)
        : base(parentTreeItem, childTreeItem)
    {
        // These checks repeat the base constructor's, which runs first and raises any null error.
        Guard.ThrowIf.Argument.IsNull(childTreeItem);
        Guard.ThrowIf.Argument.IsNull(parentTreeItem);
    }
}
