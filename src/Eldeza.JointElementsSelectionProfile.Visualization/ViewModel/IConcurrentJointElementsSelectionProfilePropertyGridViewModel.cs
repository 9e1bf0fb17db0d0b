using Eldeza.PropertyPage.Gui.PropertyGrid;

namespace Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;

/// <summary>
/// The property grid of the joint elements selection profile editor, which shows the selected tree
/// item's properties.
/// </summary>
public interface IConcurrentJointElementsSelectionProfilePropertyGridViewModel : IConcurrentPropertyGridViewModel
{
}
