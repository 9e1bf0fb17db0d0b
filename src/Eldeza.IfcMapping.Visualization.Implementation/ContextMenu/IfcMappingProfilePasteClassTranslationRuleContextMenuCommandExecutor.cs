/*
 * Pastes a copied class translation rule into a pasting-target tree item. The type argument does
 * not restrict the clicked item; it selects which clipboard contents make this entry available.
 * All logic is in the paste base class, and the attribute binds the executor to its descriptor in
 * the project lifetime scope.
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
    /// Исполнитель команды "Вставить класс-правило конвертации" контекстного меню в дереве XML-профиля 
    /// настроек IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfilePasteClassTranslationRuleContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfilePasteClassTranslationRuleContextMenuCommandExecutor
        : IfcMappingProfilePasteContextMenuCommandExecutor<IfcMappingProfileClassTranslationRuleTreeItem>
    {
        public IfcMappingProfilePasteClassTranslationRuleContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // The base constructor already rejects a null clipboard and stores it; this guard runs
            // after it.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        }
    }
}
