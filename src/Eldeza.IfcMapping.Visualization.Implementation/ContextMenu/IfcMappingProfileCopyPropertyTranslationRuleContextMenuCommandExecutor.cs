/*
 * Registers copying for property translation rule tree items under its descriptor, with the
 * project lifetime tag type passed to the attribute. All copy behavior comes from the generic copy
 * executor, specialized here to this item type.
 */
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfileCopyPropertyTranslationRuleContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileCopyPropertyTranslationRuleContextMenuCommandExecutor 
        : IfcMappingProfileCopyContextMenuCommandExecutor<IfcMappingProfilePropertyTranslationRuleTreeItem>
    {
        public IfcMappingProfileCopyPropertyTranslationRuleContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // This null check runs only after the base constructor has already received the
            // clipboard.
            Guard.ThrowIf.Argument.IsNull(clipboard);
        }
    }
}
