/*
 * Pastes a copied class translation rule into a profile version item by executing an add operation
 * through the edit history. Any class translation rule copy is accepted, whatever the destination
 * version contains. A copy of another type is ignored without an error, unlike the property rule
 * paster.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;
using Eldeza.IfcMapping.Visualization.Implementation.Serialization;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Clipboard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileVersionTreeItemPaster : IfcMappingProfileTreeItemPasterBase<IfcMappingProfileVersionTreeItem>
    {
        private readonly IConcurrentEditHistory _editHistory;

        public IfcMappingProfileVersionTreeItemPaster(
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
        /// Only the source type is checked. destinationTreeItem is not null-checked here and is
        /// never read, so every version item accepts any class translation rule copy.
        /// </summary>
        protected override bool CanPasteIn(IfcMappingProfileVersionTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            return sourceTreeItem is IfcMappingProfileClassTranslationRuleTreeItem;
        }

        protected override void PasteInTreeItem(IfcMappingProfileVersionTreeItem destinationTreeItem, IIfcMappingProfileCopyableTreeItem sourceTreeItem)
        {
            Guard.ThrowIf.Argument.IsNull(destinationTreeItem, nameof(destinationTreeItem));
            Guard.ThrowIf.Argument.IsNull(sourceTreeItem, nameof(sourceTreeItem));

            // Checks CanPasteIn again and returns without changes when it fails, so an unsuitable
            // source is dropped silently rather than raising an exception.
            if (!CanPasteIn(destinationTreeItem, sourceTreeItem))
            {
                return;
            }

            // Repeats the type test to get the typed variable the operation needs. With the
            // current CanPasteIn this early return cannot be reached, because the check above
            // performs the same test.
            if (sourceTreeItem is not IfcMappingProfileClassTranslationRuleTreeItem classRuleTreeItemCopy)
            {
                return;
            }

            // Passes the destination version and the typed copy to an add operation, executed
            // through the edit history.
            _editHistory.Execute(new AddCreatedClassTranslationRuleTreeItemOperation(destinationTreeItem, classRuleTreeItemCopy));
        }
    }
}
