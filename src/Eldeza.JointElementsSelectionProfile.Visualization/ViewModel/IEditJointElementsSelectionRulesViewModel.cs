using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;

namespace Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

/// <summary>
/// The profile editor's rule list: the rules of the joint element type selected in the tree, the selected rule and the
/// commands that add and reorder rules.
/// </summary>
public interface IEditJointElementsSelectionRulesViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The rules of <see cref="SpecificJointElementSelectionProfileTreeItem"/>, in the tree's order.
    /// </summary>
    ObservableCollection<IJointElementSelectionRuleViewModel> CurrentSelectionRules { get; }

    IJointElementSelectionRuleViewModel? SelectedRule { get; set; }

    /// <summary>
    /// The joint element type whose rules are listed; null lists none.
    /// </summary>
    ISpecificJointElementSelectionProfileTreeItem? SpecificJointElementSelectionProfileTreeItem { get; }

    ICommand AddRuleCommand { get; }

    ICommand MoveUpRuleCommand { get; }

    ICommand MoveDownRuleCommand { get; }

    /// <summary>
    /// Moves the selected rule to the index given as the command's parameter.
    /// </summary>
    ICommand MoveSelectedRuleToCommand { get; }

    /// <summary>
    /// Lists the rules of the given joint element type (none for null), with no rule selected.
    /// </summary>
    void SetSpecificJointElementSelectionProfileTreeItem(ISpecificJointElementSelectionProfileTreeItem? specificProfileTreeItem);

    /// <summary>
    /// Lists the rules of the rule's joint element type and selects the rule.
    /// </summary>
    void SelectRule(IJointElementSelectionRuleItem ruleItem);
}
