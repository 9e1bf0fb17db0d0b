namespace Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

/// <summary>
/// A selection rule item of the joint elements selection profile editor's tree.
/// </summary>
public interface IJointElementSelectionRuleItem
{
}
