/*
 * Rebuilds the editor tree from a simplified profile by driving the items factory. It creates the
 * root first, then one element item per matcher in OrderedMatchers, named through typeNames. Under
 * each element item it adds one rule item per rule in OrderedRules. The items factory appends
 * every item to its parent, so the tree order follows the profile's ordered sequences, which is
 * the order the extractor reads back.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentJointElementsSelectionProfileTreeFactory : IConcurrentJointElementsSelectionProfileTreeFactory
    {
        private readonly IConcurrentJointElementsSelectionProfileItemsFactory _itemsFactory;

        public ConcurrentJointElementsSelectionProfileTreeFactory(IConcurrentJointElementsSelectionProfileItemsFactory itemsFactory)
        {
            Guard.ThrowIf.Argument.IsNull(itemsFactory, nameof(itemsFactory));
            _itemsFactory = itemsFactory;
        }

        public JointElementsSelectionProfileRootTreeItem CreateRootItemSubtree(JointElementsSelectionProfileSimplifiedForEditor profile, JointElementTypeNames typeNames, EditorJointElementsProductsCatalog productsCatalog)
        {
            Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));
            Guard.ThrowIf.Argument.IsNull(typeNames, nameof(typeNames));
            Guard.ThrowIf.Argument.IsNull(productsCatalog, nameof(productsCatalog));

            // The root must exist before anything else, because rule items resolve their catalog
            // by walking up to it.
            var root = _itemsFactory.CreateRootItem(profile.ProfileId, profile.Name, profile.Catalog, productsCatalog);
            // For example, matchers with 3 and 0 rules give a root with two element items, the
            // first holding three rule items and the second none.
            foreach (var matcher in profile.OrderedMatchers)
            {
                var specificJointElement = _itemsFactory.CreateSpecificJointElementSelectionProfileItem(root, typeNames.GetTypeName(matcher.ElementType), matcher.ElementType, matcher.MatcherId);
                foreach (var rule in matcher.OrderedRules)
                {
                    // The returned item is not needed, because the factory has already attached it
                    // to specificJointElement.
                    _itemsFactory.CreateSelectionRuleItem(specificJointElement, rule);
                }
            }
            return root;
        }
    }

}
