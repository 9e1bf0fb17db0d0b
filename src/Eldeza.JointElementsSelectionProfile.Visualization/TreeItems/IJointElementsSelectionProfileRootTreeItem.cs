namespace Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

/// <summary>
/// The root item of the joint elements selection profile editor's tree.
/// </summary>
public interface IJointElementsSelectionProfileRootTreeItem
{
}
