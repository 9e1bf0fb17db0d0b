/*
 * Builds the profile editor's tree top-down: a root item for a profile, specific joint element
 * items under that root, and rule items under those, each method taking the parent it attaches the
 * new item to.
 */
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    /// <summary>
    /// Creates the profile editor's tree items and attaches them to their parents.
    /// </summary>
    internal interface IConcurrentJointElementsSelectionProfileItemsFactory
    {
        JointElementsSelectionProfileRootTreeItem CreateRootItem(ProductId profileId, string profileName, string catalog, EditorJointElementsProductsCatalog productsCatalog);

        /// <summary>
        /// The matcher id is nullable, so an item may be created without one.
        /// </summary>
        SpecificJointElementSelectionProfileTreeItem CreateSpecificJointElementSelectionProfileItem(JointElementsSelectionProfileRootTreeItem parent, string name, SelectionProfileJointElementType elementType, JointElementMatcherId? matcherId);

        /// <summary>
        /// Creates a rule item without a source rule.
        /// </summary>
        JointElementSelectionRuleItem CreateSelectionRuleItem(SpecificJointElementSelectionProfileTreeItem parent);

        /// <summary>
        /// Creates a rule item from a simplified rule.
        /// </summary>
        JointElementSelectionRuleItem CreateSelectionRuleItem(SpecificJointElementSelectionProfileTreeItem parent, JointElementSelectionRuleSimplifiedForEditor rule);

        /// <summary>
        /// Creates a copy of an existing rule item under the given parent.
        /// </summary>
        JointElementSelectionRuleItem CreateSelectionRuleItemCopy(SpecificJointElementSelectionProfileTreeItem parent, JointElementSelectionRuleItem source);
    }
}
