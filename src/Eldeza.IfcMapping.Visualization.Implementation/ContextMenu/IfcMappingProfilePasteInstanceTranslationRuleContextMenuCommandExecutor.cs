/*
 * Registers pasting for instance translation rule tree items under its descriptor, with the
 * project lifetime tag type passed to the attribute. All paste behavior comes from the generic
 * paste executor, specialized here to this item type and reading from the shared clipboard.
 */
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.Core.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfilePasteInstanceTranslationRuleContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfilePasteInstanceTranslationRuleContextMenuCommandExecutor
        : IfcMappingProfilePasteContextMenuCommandExecutor<IfcMappingProfileInstanceTranslationRuleTreeItem>
    {
        public IfcMappingProfilePasteInstanceTranslationRuleContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // This null check runs only after the base constructor has already received the
            // clipboard.
            Guard.ThrowIf.Argument.IsNull(clipboard);
        }
    }
}
