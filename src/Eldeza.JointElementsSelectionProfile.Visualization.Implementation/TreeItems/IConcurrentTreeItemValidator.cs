namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

/// <summary>
/// Checks a selection rule of the profile editor's tree.
/// </summary>
internal interface IConcurrentTreeItemValidator
{
    bool DoesSelectionRuleHaveErrors(JointElementSelectionRuleItem ruleItem, out string error);
}
