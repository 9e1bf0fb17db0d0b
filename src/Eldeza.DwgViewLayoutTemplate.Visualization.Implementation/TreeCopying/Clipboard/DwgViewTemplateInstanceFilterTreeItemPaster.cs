/*
 * Pastes into an existing instance filter node from either of two kinds of source. An instance
 * filter source overwrites the destination directly through the cloner. For a family filter
 * source, PasteFamilyFilter first finds or adds a target child under the destination via the tree
 * controller. RewriteTreeItem then overwrites that child under the same FacadeId and Condition
 * rule the family filter pasters use. Any other source type throws ArgumentException.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard
{
    using System;
    using System.Linq;
    using Eldeza.Clipboard;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
    using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
    using Prisarix.Common.Guard;

    /// <summary>
    /// Paster for pasting tree items in <see cref="InstanceFilterTreeItem"/> items.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class DwgViewTemplateInstanceFilterTreeItemPaster :
        DwgViewTemplateTreeItemPasterBase<InstanceFilterTreeItem>
    {
        /// <summary>
        /// Supplies new family filter children when no reusable one exists.
        /// </summary>
        private readonly IDwgViewTemplateTreeController _treeController;
        private readonly IDwgViewTemplateTreeItemCloner _itemCloner;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DwgViewTemplateInstanceFilterTreeItemPaster(IConcurrentCustomClipboard clipboard,
            IDwgViewTemplateTreeController treeController, IDwgViewTemplateSerializationContextProvider serializationContextProvider,
            IDwgViewTemplateTreeItemCloner itemCloner)
            : base(clipboard, serializationContextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));

            _treeController = treeController;
            _itemCloner = itemCloner;
        }

        protected override bool CanPasteIn(InstanceFilterTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            // Unlike the family filter pasters, this check applies no FacadeId or Condition test.
            // Those rules are enforced later, as an invariant, once the target child has been
            // chosen.
            return sourceTreeItem is InstanceFilterTreeItem || sourceTreeItem is FamilyFilterTreeItemBase;
        }

        protected override void PasteInTreeItem(InstanceFilterTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));

            // PasteInTreeItem does not call CanPasteIn, so it dispatches on the source type
            // itself.
            if (sourceTreeItem is InstanceFilterTreeItem sourceInstanceFilter)
            {
                _itemCloner.CloneInstanceFilterTreeItem(destinationTreeItem, sourceInstanceFilter);
            }
            else if (sourceTreeItem is FamilyFilterTreeItemBase sourceFamilyFilter)
            {
                var destinationFamilyFilter = PasteFamilyFilter(destinationTreeItem, sourceFamilyFilter);
                // The rewrite runs after the child has been found or created, so the invariant
                // compares the source with that child rather than with the instance filter.
                RewriteTreeItem(destinationFamilyFilter, sourceFamilyFilter);
            }
            else
            {
                throw new ArgumentException("Attempt to paste unexpected type",
                    nameof(destinationTreeItem));
            }
        }

        private FamilyFilterTreeItemBase PasteFamilyFilter(InstanceFilterTreeItem destinationTreeItem,
            FamilyFilterTreeItemBase sourceTreeItem)
        {
            // A plain family filter always gets a new child. Forbidden and obligatory filters
            // reuse the first existing child with the same FacadeId and the same subtype, and add
            // a new child only when none matches. For example, pasting a forbidden filter with
            // FacadeId 7 into an instance filter that already holds a forbidden child with
            // FacadeId 7 overwrites that child instead of adding another.
            var newFamilyFilter = sourceTreeItem switch
            {
                FamilyFilterTreeItem => _treeController.AddFamilyFilterTo(destinationTreeItem, sourceTreeItem.FacadeData),
                ForbiddenFamilyFilterTreeItem =>
                        destinationTreeItem.TypedChildren.FirstOrDefault(item =>
                            item.FacadeId == sourceTreeItem.FacadeId && item is ForbiddenFamilyFilterTreeItem) ??
                        _treeController.AddFamilyFilterTo(destinationTreeItem, sourceTreeItem.FacadeData),
                ObligatoryFamilyFilterTreeItem =>
                        destinationTreeItem.TypedChildren.FirstOrDefault(item =>
                            item.FacadeId == sourceTreeItem.FacadeId && item is ObligatoryFamilyFilterTreeItem) ??
                        _treeController.AddFamilyFilterTo(destinationTreeItem, sourceTreeItem.FacadeData),
                _ => throw new ArgumentException("Attempt to paste unexpected type",
                    nameof(sourceTreeItem))
            };
            // Throws if the controller returned null, so RewriteTreeItem never receives a null
            // destination.
            Guard.ThrowIf.Variable.IsNull(newFamilyFilter, nameof(newFamilyFilter));
            return newFamilyFilter;
        }

        private void RewriteTreeItem(FamilyFilterTreeItemBase destinationTreeItem,
            FamilyFilterTreeItemBase sourceTreeItem)
        {
            // A reused forbidden or obligatory child whose Condition differs from the source makes
            // this throw, since only FamilyFilterTreeItem destinations skip the Condition
            // comparison.
            Guard.ThrowIf.Invariant.Failed(CanRewrite(destinationTreeItem, sourceTreeItem), "Can not rewrite destination tree item with data from source tree item");

            _itemCloner.CloneFamilyFilterTreeItem(destinationTreeItem, sourceTreeItem);
        }

        private static bool CanRewrite(FamilyFilterTreeItemBase destinationTreeItem, FamilyFilterTreeItemBase sourceTreeItem)
        {
            //Facades have same Id, so check condition only when it's not FamilyFilter
            return destinationTreeItem.FacadeId == sourceTreeItem.FacadeId &&
                (destinationTreeItem.Condition == sourceTreeItem.Condition || destinationTreeItem is FamilyFilterTreeItem);
        }
    }
}
