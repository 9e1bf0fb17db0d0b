using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

/// <summary>
/// Gives each selection rule item of the profile editor's tree its one view model, made on first request.
/// </summary>
internal interface ICachingJointElementSelectionRuleViewModelFactory
{
    IJointElementSelectionRuleViewModel GetOrCreate(JointElementSelectionRuleItem ruleItem);
}
