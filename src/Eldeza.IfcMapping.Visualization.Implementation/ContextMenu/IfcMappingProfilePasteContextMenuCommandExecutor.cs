/*
 * Base for paste commands. The clicked item must be a pasting target, which the generic base
 * checks, while TTreeItem only names the kind of copy that must be on the clipboard for this
 * command to be offered. Availability and the paste itself are decided by the clipboard.
 */
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Исполнитель команды вставки контекстного меню дерева XML-профиля настроек IFC-сопоставлений
    /// </summary>
    internal abstract class IfcMappingProfilePasteContextMenuCommandExecutor<TTreeItem>
        : IfcMappingProfileContextMenuCommandExecutor<IIfcMappingProfilePastingTargetTreeItem>
        where TTreeItem : IIfcMappingProfileTreeItem
    {
        /// <summary>
        /// The same clipboard interface that copy executors write into with Copy.
        /// </summary>
        private readonly IConcurrentIfcMappingProfileTreeItemClipboard _clipboard;

        protected IfcMappingProfilePasteContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
        {
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            _clipboard = clipboard;
        }

        protected override bool CanExecuteInner(IIfcMappingProfilePastingTargetTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Both tests must pass. For example, with a copied family filter on the clipboard, the
            // paste-family-filter executor returns true only if CanPasteIn also accepts the
            // target, while the other paste executors return false because ContainsCopyOfType
            // fails for their types.
            return _clipboard.ContainsCopyOfType<TTreeItem>() && _clipboard.CanPasteIn(item);
        }

        protected override void ExecuteInner(IIfcMappingProfilePastingTargetTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // PasteIn receives only the target; what gets pasted is whatever the clipboard holds,
            // so the type filter exists only in CanExecuteInner.
            _clipboard.PasteIn(item);
        }
    }
}
