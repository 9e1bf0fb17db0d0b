/*
 * View model for one selection rule: it holds the rule item and the property grid view model and
 * gets its Remove and Duplicate commands from the command factory, bound to this rule item.
 */
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class JointElementSelectionRuleViewModel : IJointElementSelectionRuleViewModel
{
    public JointElementSelectionRuleViewModel(
        JointElementSelectionRuleItem item,
        IConcurrentJointElementsSelectionProfilePropertyGridViewModel propertyGridViewModel,
        IJointElementSelectionRuleCommandFactory commandFactory
    )
    {
        Guard.ThrowIf.Argument.IsNull(commandFactory);
        Guard.ThrowIf.Argument.IsNull(item);
        Guard.ThrowIf.Argument.IsNull(propertyGridViewModel);

        RuleItem = item;
        PropertyGridViewModel = propertyGridViewModel;
        // Both commands are created once per view model and stay tied to this item.
        RemoveRuleCommand = commandFactory.CreateRemoveCommand(item);
        DuplicateRuleCommand = commandFactory.CreateDuplicateCommand(item);
        // Rules start expanded; IsExpanded is a plain auto-property, and this class raises no
        // change notification for it.
        IsExpanded = true;
    }

    public IJointElementSelectionRuleItem RuleItem { get; }
    public IConcurrentJointElementsSelectionProfilePropertyGridViewModel PropertyGridViewModel { get; }

    public ICommand RemoveRuleCommand { get; }
    public ICommand DuplicateRuleCommand { get; }
    public bool IsExpanded { get; set; }
}
