/*
 * Copies an instance filter item to the tree-item clipboard. All behaviour lives in the copy base
 * class; this class only fixes the item type, so the generic base returns false for other items,
 * and binds the executor to its descriptor in the project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Windows;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Исполнитель команды "Скопировать фильтр по экземплярам" контекстного меню в дереве XML-профиля 
    /// настроек IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileCopyInstanceFilterContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileCopyInstanceFilterContextMenuCommandExecutor
        : IfcMappingProfileCopyContextMenuCommandExecutor<IfcMappingProfileInstanceFilterTreeItem>
    {
        public IfcMappingProfileCopyInstanceFilterContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // The base constructor already rejects a null clipboard and stores it; this check runs
            // after it.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        }
    }
}
