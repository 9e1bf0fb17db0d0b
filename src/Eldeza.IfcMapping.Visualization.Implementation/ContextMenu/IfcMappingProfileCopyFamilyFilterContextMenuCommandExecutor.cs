/*
 * Copies a family filter item to the tree-item clipboard. The copy base class does all the work;
 * this class only fixes the item type, which makes the generic base return false for other items,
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
    /// Исполнитель команды "Скопировать фильтр по семействам" контекстного меню в дереве XML-профиля 
    /// настроек IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileCopyFamilyFilterContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileCopyFamilyFilterContextMenuCommandExecutor
        : IfcMappingProfileCopyContextMenuCommandExecutor<IfcMappingProfileFamilyFilterTreeItem>
    {
        public IfcMappingProfileCopyFamilyFilterContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // The base constructor already rejects a null clipboard and stores it; this guard runs
            // after it.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        }
    }
}
