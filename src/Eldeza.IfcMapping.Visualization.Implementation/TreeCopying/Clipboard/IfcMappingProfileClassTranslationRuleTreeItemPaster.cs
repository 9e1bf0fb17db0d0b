/*
 * Pastes copied mapping profile items onto an existing class translation rule item. CanPasteIn
 * accepts a source only when it is a class translation rule or an instance filter. PasteInTreeItem
 * branches on the same two types: a class rule source replaces the destination within its parent
 * version item, and an instance filter source is added under the destination. Both changes are
 * wrapped in operation objects and run through the shared edit history rather than applied to the
 * tree here. Any other source type makes PasteInTreeItem throw ArgumentException.
 */
#pragma warning disable
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard
{
    using System;
    // Eldeza.Clipboard.IConcurrentCustomClipboard
    using global::Eldeza.Clipboard;
    // Eldeza.Core.Container.Attributes.InstancePerRequestAttribute
    using global::Eldeza.Core.Container.Attributes;
    using global::Eldeza.Core.Container.LifetimeScopes;
    // Eldeza.IfcMapping.Visualization.EditHistory.IConcurrentEditHistory
    using global::Eldeza.IfcMapping.Visualization.EditHistory;
    // Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations.AddCreatedInstanceFilterTreeItemOperation
    using global::Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;
    // Eldeza.IfcMapping.Visualization.Implementation.Serialization.IIfcMappingProfileSerializationContextProvider
    using global::Eldeza.IfcMapping.Visualization.Implementation.Serialization;
    // Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileClassTranslationRuleTreeItem
    using global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
    // Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileInstanceFilterTreeItem
    using global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
    // Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileCopyableTreeItem
    using global::Eldeza.IfcMapping.Visualization.TreeItems;
    // Eldeza.IfcMapping.Visualization.Implementation.TreeItems.IfcMappingProfileVersionTreeItem
    using global::Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
    // Eldeza.TemplateConfigurationTreeView.ITemplateConfigurationTreeViewItem
    using global::Eldeza.TemplateConfigurationTreeView;

    /// <summary>
    /// Pastes a class translation rule tree item
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileClassTranslationRuleTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfileClassTranslationRuleTreeItem>
    {
        /// <summary>
        /// Every paste change goes through this edit history; neither branch edits the tree itself.
        /// </summary>
        private readonly IConcurrentEditHistory _editHistory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clipboard">an instance of <see cref="IConcurrentCustomClipboard"/></param>
        /// <param name="serializationContextProvider">an instance of <see cref="IIfcMappingProfileSerializationContextProvider"/></param>
        /// <param name="editHistory">an instance of <see cref="IConcurrentEditHistory"/></param>
        public IfcMappingProfileClassTranslationRuleTreeItemPaster(
            IConcurrentCustomClipboard clipboard,
            IIfcMappingProfileSerializationContextProvider serializationContextProvider,
            IConcurrentEditHistory editHistory)
            : base(clipboard, serializationContextProvider)
        {
            // These checks run after the base constructor has already been handed clipboard and
            // serializationContextProvider; only editHistory is stored by this class.
            Guard.ThrowIf.Argument.IsNull(editHistory, nameof(editHistory));
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            _editHistory = editHistory;
        }

        /// <inheritdoc />
        protected override Boolean CanPasteIn(IfcMappingProfileClassTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
        {
            // The answer depends only on the source type; destinationTreeItem is never inspected,
            // so every class translation rule item accepts the same two kinds.
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));
            switch(sourceTreeItem)
            {
                // A copied class rule or instance filter yields true; any other source type falls
                // through to false.
                case IfcMappingProfileClassTranslationRuleTreeItem _:
                case IfcMappingProfileInstanceFilterTreeItem _:
                    return true;
            }

            return false;
        }

        /// <inheritdoc />
        protected override void PasteInTreeItem(IfcMappingProfileClassTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            // This type switch mirrors CanPasteIn. Each handled case must return, or control would
            // reach the throw below.
            switch(sourceTreeItem)
            {
                case IfcMappingProfileClassTranslationRuleTreeItem classTranslationRuleTreeItem:
                    // Example: pasting a copied class rule onto rule R under version item V runs a
                    // replace operation with V, R and the copy, so R is replaced within V rather
                    // than getting a nested child.
                    ReplaceClassTranslationRuleTreeItem(destinationTreeItem, classTranslationRuleTreeItem);
                    return ;
                case IfcMappingProfileInstanceFilterTreeItem instanceFilterTreeItem:
                    // An instance filter is added rather than replaced, with the destination rule
                    // passed to AddCreatedInstanceFilterTreeItemOperation as the target.
                    _editHistory.Execute(new AddCreatedInstanceFilterTreeItemOperation(destinationTreeItem, instanceFilterTreeItem));
                    return;
            }

            // Reached only for source types outside the two cases above, the same types for which
            // CanPasteIn returns false.
            throw new ArgumentException("Cannot paste into the item without parent", nameof(destinationTreeItem));
        }

        /// <summary>
        /// Replaces old <see cref="IfcMappingProfileClassTranslationRuleTreeItem"/> by the new one
        /// </summary>
        /// <param name="oldTreeItem">an instance of <see cref="IfcMappingProfileClassTranslationRuleTreeItem"/> to replace</param>
        /// <param name="newTreeItem">an instance of <see cref="IfcMappingProfileClassTranslationRuleTreeItem"/> to replace with</param>
        private void ReplaceClassTranslationRuleTreeItem(IfcMappingProfileClassTranslationRuleTreeItem oldTreeItem, IfcMappingProfileClassTranslationRuleTreeItem newTreeItem)
        {
            // The replace needs the owning version item. If TryGetParent fails or the parent is
            // any other item type, an ArgumentException naming oldTreeItem is thrown before any
            // operation runs, leaving the edit history untouched.
            if(!oldTreeItem.TryGetParent(out var parent)
               || !(parent is IfcMappingProfileVersionTreeItem ifcMappingProfileParentItem))
                throw new ArgumentException("Cannot paste into the item without parent", nameof(oldTreeItem));
            // Parent, old item and new item are passed in this order; the operation carries out
            // the change, not this method.
            _editHistory.Execute(new ReplaceClassTranslationRuleTreeItemOperation(ifcMappingProfileParentItem, oldTreeItem, newTreeItem));
        }
    }
}
