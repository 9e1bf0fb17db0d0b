/*
 * Adds a created family filter item under an instance filter tree item as an undoable edit. The
 * constructor only accepts IfcMappingProfileFamilyFilterTreeItem, but the base stores it as the
 * broader TemplateConfigurationFamilyFilterItem.
 */
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.TemplateConfigurationTreeView.Items;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;

internal sealed class AddCreatedFamilyFilterTreeItemOperation : AddCreatedTreeItemOperation<IfcMappingProfileInstanceFilterTreeItem, TemplateConfigurationFamilyFilterItem>
{
    public AddCreatedFamilyFilterTreeItemOperation(
        IfcMappingProfileInstanceFilterTreeItem parentTreeItem,
        IfcMappingProfileFamilyFilterTreeItem childTreeItem)
        : base(parentTreeItem, childTreeItem)
    {
        // These checks repeat the base constructor's, which runs first and raises any null error.
        Guard.ThrowIf.Argument.IsNull(childTreeItem);
        Guard.ThrowIf.Argument.IsNull(parentTreeItem);
    }
}
