/*
 * Pastes a copied instance filter into a pasting-target tree item. The type argument only decides
 * which clipboard contents enable this entry; the paste base class holds all the logic, and the
 * attribute binds the executor to its descriptor in the project lifetime scope.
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
    /// Исполнитель команды "Вставить фильтр по экземплярам" контекстного меню в дереве XML-профиля 
    /// настроек IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfilePasteInstanceFilterContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfilePasteInstanceFilterContextMenuCommandExecutor
        : IfcMappingProfilePasteContextMenuCommandExecutor<IfcMappingProfileInstanceFilterTreeItem>
    {
        public IfcMappingProfilePasteInstanceFilterContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // The base constructor already rejects a null clipboard and stores it; this guard runs
            // after it.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        }
    }
}
