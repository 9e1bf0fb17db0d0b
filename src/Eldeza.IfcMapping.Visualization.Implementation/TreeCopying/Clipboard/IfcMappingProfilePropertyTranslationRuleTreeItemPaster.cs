/*
 * Pastes a copied property translation rule over an existing one in the profile tree. A paste is
 * allowed only when the copy is itself a property translation rule with the same PropertyId as the
 * destination. The paste then finds the destination's parent family translation rule and executes
 * a replace operation for it through the edit history.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;
using Eldeza.IfcMapping.Visualization.Implementation.Serialization;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Clipboard;
using System;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfilePropertyTranslationRuleTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfilePropertyTranslationRuleTreeItem>
    {
        private readonly IConcurrentEditHistory _editHistory;

        public IfcMappingProfilePropertyTranslationRuleTreeItemPaster(
            IConcurrentCustomClipboard clipboard,
            IIfcMappingProfileSerializationContextProvider serializationContextProvider,
            IConcurrentEditHistory editHistory)
            : base(clipboard, serializationContextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(editHistory, nameof(editHistory));
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));

            _editHistory = editHistory;
        }

        /// <summary>
        /// For example, a copied rule with PropertyId 5 may be pasted onto a rule with PropertyId
        /// 5. Pasting it onto PropertyId 7, or copying an item of any other type, gives false.
        /// </summary>
        protected override bool CanPasteIn(IfcMappingProfilePropertyTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            return sourceTreeItem is IfcMappingProfilePropertyTranslationRuleTreeItem sourcePropertyTranslationRuleTreeItem &&
                sourcePropertyTranslationRuleTreeItem.PropertyId == destinationTreeItem.PropertyId;
        }

        /// <summary>
        /// Unlike CanPasteIn, this throws ArgumentException for a source of the wrong type instead
        /// of returning false. It does not test PropertyId equality again.
        /// </summary>
        protected override void PasteInTreeItem(IfcMappingProfilePropertyTranslationRuleTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            if (sourceTreeItem is not IfcMappingProfilePropertyTranslationRuleTreeItem propertyTranslationRuleTreeItem)
            {
                throw new ArgumentException("Attempt to paste unexpected type", nameof(sourceTreeItem));
            }

            // The replace operation needs the owning family translation rule. A destination with
            // no parent, or with a parent of another kind, is rejected before anything in the tree
            // changes.
            if (!destinationTreeItem.TryGetParent(out var parentTreeItem) || parentTreeItem is not IfcMappingProfileFamilyTranslationRuleTreeItem familyTranslationRuleTreeItem)
            {
                throw new ArgumentException("Cannot paste into the item without parent", nameof(destinationTreeItem));
            }

            // The change goes through the edit history as one operation instead of editing the
            // tree directly.
            _editHistory.Execute(new ReplacePropertyTranslationRuleTreeItemOperation(familyTranslationRuleTreeItem, destinationTreeItem, propertyTranslationRuleTreeItem));
        }
    }
}
