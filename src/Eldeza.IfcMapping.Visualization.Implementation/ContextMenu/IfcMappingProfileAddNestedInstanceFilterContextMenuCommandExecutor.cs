/*
 * Adds a nested instance filter under a property filter item of the IFC-mapping profile tree. The
 * executor accepts any tree item at the base-class level, then narrows availability itself: the
 * item must be a property filter and the controller must allow an instance filter there. Execution
 * calls the same controller method as the plain instance-filter command.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.TreeItems;
using System.Windows;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Исполнитель команды "Добавить вложенный фильтр по экземплярам" контекстного меню в дереве XML-профиля 
    /// настроек IFC-сопоставлений
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileAddNestedInstanceFilterContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileAddNestedInstanceFilterContextMenuCommandExecutor
        : IfcMappingProfileContextMenuCommandExecutor<IIfcMappingProfileTreeItem>
    {
        private readonly IIfcMappingProfileTreeController _treeController;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="treeController">Котроллер дерева XML-профиля настроек IFC-сопоставлений</param>
        public IfcMappingProfileAddNestedInstanceFilterContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
            _treeController = treeController;
        }

        protected override bool CanExecuteInner(IIfcMappingProfileTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Only the type test separates this command from the plain instance-filter one, which
            // checks for class translation rule items before calling the same
            // CanAddInstanceFilterTo.
            return item is IIfcMappingProfilePropertyFilterTreeItem && _treeController.CanAddInstanceFilterTo(item);
        }

        protected override void ExecuteInner(IIfcMappingProfileTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // No type check is repeated, so this path relies on CanExecuteInner having accepted
            // the item.
            _treeController.AddInstanceFilterTo(item);
        }
    }
}
