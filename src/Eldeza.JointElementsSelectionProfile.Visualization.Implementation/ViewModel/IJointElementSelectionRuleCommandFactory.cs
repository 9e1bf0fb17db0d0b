using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.Windows.Input;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

/// <summary>
/// Creates the commands of one selection rule's view model.
/// </summary>
internal interface IJointElementSelectionRuleCommandFactory
{
    RelayCommand CreateRemoveCommand(JointElementSelectionRuleItem item);

    RelayCommand CreateDuplicateCommand(JointElementSelectionRuleItem item);
}
