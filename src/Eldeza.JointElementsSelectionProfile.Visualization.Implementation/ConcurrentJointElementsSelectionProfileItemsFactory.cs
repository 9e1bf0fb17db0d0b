/*
 * Creates editor tree items and links each new item into its parent: a root, then element items
 * under the root, then rule items under element items. Each rule item is given the products
 * catalog's series-lookup delegate and the shared validator. The catalog is found by walking up
 * from the element item to its root, so a root must already be an ancestor before any rule item is
 * created. New rules are appended at the end of their parent, while copies are inserted right
 * after their source.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentJointElementsSelectionProfileItemsFactory : IConcurrentJointElementsSelectionProfileItemsFactory
    {
        /// <summary>
        /// The same validator instance is passed to every rule item this factory creates.
        /// </summary>
        private readonly IConcurrentTreeItemValidator _validator;

        public ConcurrentJointElementsSelectionProfileItemsFactory(IConcurrentTreeItemValidator validator)
        {
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            _validator = validator;
        }

        /// <summary>
        /// The root gets no parent and is not linked to anything. It keeps the products catalog
        /// that rule items created later will look up.
        /// </summary>
        public JointElementsSelectionProfileRootTreeItem CreateRootItem(ProductId profileId, string profileName, string catalog, EditorJointElementsProductsCatalog productsCatalog)
        {
            Guard.ThrowIf.Argument.IsNull(productsCatalog, nameof(productsCatalog));
            Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));
            Guard.ThrowIf.Argument.IsNull(profileName, nameof(profileName));

            return new JointElementsSelectionProfileRootTreeItem(profileId, profileName, catalog, productsCatalog);
        }

        /// <summary>
        /// The element item is created with its parent and appended to the end of that parent's
        /// items. A null matcherId is passed through unchanged.
        /// </summary>
        public SpecificJointElementSelectionProfileTreeItem CreateSpecificJointElementSelectionProfileItem(JointElementsSelectionProfileRootTreeItem parent, string name, SelectionProfileJointElementType elementType, JointElementMatcherId? matcherId)
        {
            // Element types are structs, so validity is checked through IsValid instead of a null
            // check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
           
            var item = new SpecificJointElementSelectionProfileTreeItem(name, elementType, matcherId, parent);
            parent.AddItem(item);
            return item;
        }

        /// <summary>
        /// Adds a blank rule at the end of the parent. The rule has no id, an empty master product
        /// and all four width and height bounds NotSet.
        /// </summary>
        public JointElementSelectionRuleItem CreateSelectionRuleItem(SpecificJointElementSelectionProfileTreeItem parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            return CreateSelectionRuleItem(parent, CreateEmptyRule());
        }

        public JointElementSelectionRuleItem CreateSelectionRuleItem(SpecificJointElementSelectionProfileTreeItem parent, JointElementSelectionRuleSimplifiedForEditor rule)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(rule, nameof(rule));

            // The item is built before it is linked. If the parent has no root ancestor,
            // ConstructRuleItem throws and the parent is left unchanged.
            var item = ConstructRuleItem(parent, rule);
            parent.AddItem(item);
            return item;
        }

        public JointElementSelectionRuleItem CreateSelectionRuleItemCopy(SpecificJointElementSelectionProfileTreeItem parent, JointElementSelectionRuleItem source)
        {
            Guard.ThrowIf.Argument.IsNull(source, nameof(source));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

            // The copy takes the source's current simplified rule with its rule id cleared, so the
            // two items do not carry the same id. It is placed directly after the source rather
            // than at the end, so copying the second of three rules gives four rules with the copy
            // third.
            var item = ConstructRuleItem(parent, CreateRuleWithoutId(source.GetSimplifiedRule()));
            parent.InsertAfter(source, item);
            return item;
        }

        private JointElementSelectionRuleItem ConstructRuleItem(SpecificJointElementSelectionProfileTreeItem parent, JointElementSelectionRuleSimplifiedForEditor rule)
        {
            // The call walks up from the parent to the closest root item and throws if none is
            // found.
            var root = parent
                .GetSelfOrClosestParentOrThrow<JointElementsSelectionProfileRootTreeItem>();

            var catalog = root.ProductsCatalog;
            // Every rule item under the same root receives that root catalog's single
            // ProductSeriesProvider delegate.
            return new JointElementSelectionRuleItem(parent, rule, catalog.ProductSeriesProvider, _validator);
        }

        /// <summary>
        /// The empty rule leaves the id null and every size bound NotSet, so none of them
        /// constrains anything yet.
        /// </summary>
        private static JointElementSelectionRuleSimplifiedForEditor CreateEmptyRule()
        {
            return new JointElementSelectionRuleSimplifiedForEditor(
                ruleId: null,
                masterProductId: ProductId.Empty,
                minWidth: OptionalLength.NotSet,
                maxWidth: OptionalLength.NotSet,
                minHeight: OptionalLength.NotSet,
                maxHeight: OptionalLength.NotSet);
        }
        
        /// <summary>
        /// Every field except the rule id is copied as is.
        /// </summary>
        private static JointElementSelectionRuleSimplifiedForEditor CreateRuleWithoutId(JointElementSelectionRuleSimplifiedForEditor rule)
        {
            return new JointElementSelectionRuleSimplifiedForEditor(
                ruleId: null,
                masterProductId: rule.MasterProductId,
                minWidth: rule.MinWidth,
                maxWidth: rule.MaxWidth,
                minHeight: rule.MinHeight,
                maxHeight: rule.MaxHeight);
        }
    }
}
