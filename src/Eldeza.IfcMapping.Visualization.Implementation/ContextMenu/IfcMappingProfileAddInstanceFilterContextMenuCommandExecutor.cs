/*
 * Adds an instance filter to a class translation rule item of the IFC-mapping profile tree. At the
 * base-class level this executor accepts any tree item, so it narrows availability itself: the
 * item must be a class translation rule and the controller must allow an instance filter there.
 * Execution forwards straight to the controller.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.TreeItems;
using System.Windows;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Исполнитель команды "Добавить фильтр по экземплярам" контекстного меню в дереве XML-профиля настроек
    /// IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileAddInstanceFilterContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileAddInstanceFilterContextMenuCommandExecutor
        : IfcMappingProfileContextMenuCommandExecutor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The only dependency; it both answers availability and performs the addition.
        /// </summary>
        private readonly IIfcMappingProfileTreeController _treeController;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="treeController">Котроллер дерева XML-профиля настроек IFC-сопоставлений</param>
        public IfcMappingProfileAddInstanceFilterContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
            _treeController = treeController;
        }

        protected override bool CanExecuteInner(IIfcMappingProfileTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The type test runs first, so the controller is asked only about class translation
            // rule items; the nested-filter command calls the same controller method for property
            // filter items, and this test is what keeps the two entries apart.
            return item is IIfcMappingProfileClassTranslationRuleTreeItem &&
                _treeController.CanAddInstanceFilterTo(item);
        }

        protected override void ExecuteInner(IIfcMappingProfileTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The item type is not rechecked here; this relies on CanExecuteInner having accepted
            // the item.
            _treeController.AddInstanceFilterTo(item);
        }
    }
}
