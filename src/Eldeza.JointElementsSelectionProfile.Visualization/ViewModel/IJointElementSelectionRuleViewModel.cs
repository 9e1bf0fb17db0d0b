using System.Windows.Input;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

namespace Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

/// <summary>
/// One selection rule in the profile editor's rule list: the rule, its property grid and the commands
/// that remove and duplicate it.
/// </summary>
public interface IJointElementSelectionRuleViewModel
{
    IJointElementSelectionRuleItem RuleItem { get; }

    IConcurrentJointElementsSelectionProfilePropertyGridViewModel PropertyGridViewModel { get; }

    ICommand RemoveRuleCommand { get; }

    ICommand DuplicateRuleCommand { get; }

    bool IsExpanded { get; set; }
}
