/*
 * Declares how the editor's tree is built: one call takes the editor's simplified profile, the
 * joint element type names and the editor's products catalog, and returns the tree's root item.
 */
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    /// <summary>
    /// Builds the profile editor's tree from a profile.
    /// </summary>
    internal interface IConcurrentJointElementsSelectionProfileTreeFactory
    {
        JointElementsSelectionProfileRootTreeItem CreateRootItemSubtree(JointElementsSelectionProfileSimplifiedForEditor profile, JointElementTypeNames typeNames, EditorJointElementsProductsCatalog productsCatalog);
    }
}
