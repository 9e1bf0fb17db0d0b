using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

/// <summary>
/// The item of one joint element type in the joint elements selection profile editor's tree.
/// </summary>
public interface ISpecificJointElementSelectionProfileTreeItem : ITemplateConfigurationTreeViewItem
{
}
