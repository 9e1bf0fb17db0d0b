/*
 * Pastes a copied family filter into an existing family filter of type TFamilyFilterTreeItem by
 * overwriting the destination's data rather than adding a node. CanPasteIn admits only
 * FamilyFilterTreeItemBase sources that pass CanRewrite. PasteInTreeItem repeats that check and
 * returns silently when it fails; otherwise it hands both items to the shared cloner through
 * RewriteTreeItem, which asserts the same rule once more before cloning.
 */
namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard
{
    using Eldeza.Clipboard;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner;
    using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
    using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
    using Prisarix.Common.Guard;

    /// <summary>
    /// The three subclasses shown here only fix the destination type (plain, forbidden or
    /// obligatory family filter) and add no behaviour of their own.
    /// </summary>
    internal abstract class DwgViewTemplateFamilyFilterTreeItemPasterBase<TFamilyFilterTreeItem> :
        DwgViewTemplateTreeItemPasterBase<TFamilyFilterTreeItem>
        where TFamilyFilterTreeItem : FamilyFilterTreeItemBase
    {
        /// <summary>
        /// Shared cloner that copies the source data onto the destination; CanRewrite decides
        /// whether it is called at all.
        /// </summary>
        private readonly IDwgViewTemplateTreeItemCloner _itemCloner;

        protected DwgViewTemplateFamilyFilterTreeItemPasterBase(IConcurrentCustomClipboard clipboard,
            IDwgViewTemplateTreeItemCloner itemCloner, IDwgViewTemplateSerializationContextProvider serializationContextProvider)
            : base(clipboard, serializationContextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(itemCloner, nameof(itemCloner));

            _itemCloner = itemCloner;
        }

        protected override bool CanPasteIn(TFamilyFilterTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));

            // Example: a ForbiddenFamilyFilterTreeItem destination with FacadeId 5 and a source
            // with FacadeId 5 but a different Condition gives false. The same pair with a
            // FamilyFilterTreeItem destination gives true.
            return sourceTreeItem is FamilyFilterTreeItemBase sourceFamilyFilter &&
                CanRewrite(destinationTreeItem, sourceFamilyFilter);
        }

        protected override void PasteInTreeItem(TFamilyFilterTreeItem destinationTreeItem,
            IDwgViewTemplateCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));

            if (!CanPasteIn(destinationTreeItem, sourceTreeItem) ||
                sourceTreeItem is not FamilyFilterTreeItemBase sourceFamilyFilterTreeItem)
            {
                return;
            }

            RewriteTreeItem(destinationTreeItem, sourceFamilyFilterTreeItem);
        }

        private void RewriteTreeItem(FamilyFilterTreeItemBase destinationTreeItem,
            FamilyFilterTreeItemBase sourceTreeItem)
        {
            // Throws if reached with a mismatching pair. Through PasteInTreeItem it cannot fail,
            // since CanPasteIn has already applied the same test.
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
