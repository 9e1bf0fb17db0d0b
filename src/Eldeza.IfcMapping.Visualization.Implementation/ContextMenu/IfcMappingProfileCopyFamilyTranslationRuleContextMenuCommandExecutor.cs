/*
 * Copies a family translation rule item to the tree-item clipboard. The copy base class holds all
 * the behaviour; this class only fixes the item type, so other items make the generic base return
 * false, and binds the executor to its descriptor in the project lifetime scope.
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
    /// Исполнитель команды "Скопировать правило конвертации для семейства" контекстного меню в дереве 
    /// XML-профиля настроек IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileCopyFamilyTranslationRuleContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileCopyFamilyTranslationRuleContextMenuCommandExecutor
        : IfcMappingProfileCopyContextMenuCommandExecutor<IfcMappingProfileFamilyTranslationRuleTreeItem>
    {
        public IfcMappingProfileCopyFamilyTranslationRuleContextMenuCommandExecutor(
            IConcurrentIfcMappingProfileTreeItemClipboard clipboard)
            : base(clipboard)
        {
            // The base constructor already rejects a null clipboard and stores it; this guard runs
            // after that call.
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
        }
    }
}
