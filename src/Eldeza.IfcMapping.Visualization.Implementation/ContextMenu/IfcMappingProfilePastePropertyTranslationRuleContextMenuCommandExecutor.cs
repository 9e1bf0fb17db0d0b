/*
 * Registers pasting for property translation rule tree items under its descriptor, with the
 * project lifetime tag type passed to the attribute. All paste behavior comes from the generic
 * paste executor, specialized here to this item type.
 */
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfilePastePropertyTranslationRuleContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfilePastePropertyTranslationRuleContextMenuCommandExecutor 
        : IfcMappingProfilePasteContextMenuCommandExecutor<IfcMappingProfilePropertyTranslationRuleTreeItem>
    {
        public IfcMappingProfilePastePropertyTranslationRuleContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // This null check runs only after the base constructor has already received the
            // clipboard.
            Guard.ThrowIf.Argument.IsNull(clipboard);
        }
    }
}
