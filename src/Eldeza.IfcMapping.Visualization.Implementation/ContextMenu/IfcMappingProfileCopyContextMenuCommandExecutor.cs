/*
 * Base for copy commands. Availability and action both go to the clipboard for an item whose type
 * TTreeItem must be copyable; the generic base has already checked that the clicked item is a
 * TTreeItem. Subclasses only pick the item type and pass the clipboard in.
 */
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Исполнитель команды копирования контекстного меню дерева XML-профиля настроек IFC-сопоставлений
    /// </summary>
    internal abstract class IfcMappingProfileCopyContextMenuCommandExecutor<TTreeItem>
        : IfcMappingProfileContextMenuCommandExecutor<TTreeItem>
        where TTreeItem : IIfcMappingProfileCopyableTreeItem
    {
        /// <summary>
        /// Paste executors take the same clipboard interface and query it with ContainsCopyOfType
        /// and CanPasteIn.
        /// </summary>
        private readonly IConcurrentIfcMappingProfileTreeItemClipboard _clipboard;

        protected IfcMappingProfileCopyContextMenuCommandExecutor(IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
        {
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            _clipboard = clipboard;
        }

        protected override bool CanExecuteInner(TTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Whether copying is possible is decided entirely by the clipboard, not by the item
            // type alone.
            return _clipboard.CanCopy(item);
        }

        protected override void ExecuteInner(TTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Copy receives the tree item itself.
            _clipboard.Copy(item);
        }
    }
}
