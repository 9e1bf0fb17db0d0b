using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    /// <summary>
    /// Reads the profile back from the profile editor's tree.
    /// </summary>
    internal interface IConcurrentJointElementsSelectionProfileFromTreeExtractor
    {
        JointElementsSelectionProfileSimplifiedForEditor Extract(JointElementsSelectionProfileRootTreeItem root);
    }
}
