namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItemValidators;

using TreeItems;

/// <summary>
/// One check of a selection rule; the validator asks every registered one.
/// </summary>
internal interface IJointElementSelectionRuleErrorProvider
{
   bool DoesTreeItemHaveError(JointElementSelectionRuleItem treeItem, out string error);
}
