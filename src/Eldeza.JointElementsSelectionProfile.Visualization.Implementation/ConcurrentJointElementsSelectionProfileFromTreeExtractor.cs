/*
 * Turns an editor tree back into a simplified profile for saving or comparison. It reads the
 * root's id, name and catalog, maps each child branch to a matcher, and asks each rule item for
 * its simplified rule. The tree's order is kept: the first child becomes the first matcher, and
 * within it the first rule item becomes the first rule.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentJointElementsSelectionProfileFromTreeExtractor : IConcurrentJointElementsSelectionProfileFromTreeExtractor
    {
        public JointElementsSelectionProfileSimplifiedForEditor Extract(JointElementsSelectionProfileRootTreeItem root)
        {
            Guard.ThrowIf.Argument.IsNull(root, nameof(root));
            // Each child of the root is treated as a specific joint element branch. A root with no
            // children yields a profile with an empty matcher list.
            var matchers = root.Items
                .Select(item => ExtractMatcher(item))
                .ToConstantList();

            return new JointElementsSelectionProfileSimplifiedForEditor(root.Id, root.ProfileName, root.Catalog, matchers);
        }


        private static JointElementMatcherSimplifiedForEditor ExtractMatcher(SpecificJointElementSelectionProfileTreeItem branch)
        {
            // Rules are read through GetSimplifiedRule, so they reflect the item's current edited
            // state rather than the rule it was created from.
            var rules = branch.Items
                .Select(rule => rule.GetSimplifiedRule())
                .ToConstantList();

            return new JointElementMatcherSimplifiedForEditor(branch.ElementType, branch.MatcherId, rules);
        }
    }
}
