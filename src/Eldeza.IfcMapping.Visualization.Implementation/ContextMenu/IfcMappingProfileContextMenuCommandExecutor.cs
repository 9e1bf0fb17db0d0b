using Eldeza.ContextMenu;
using Eldeza.IfcMapping.Visualization.TreeItems;
using System.Threading.Tasks;
using System.Windows;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Исполнитель команд контекстного меню дерева XML-профиля настроек IFC-сопоставлений
    /// </summary>
    internal abstract class IfcMappingProfileContextMenuCommandExecutor<TTreeItem>
        : SingleObjectContextMenuCommandExecutor<IIfcMappingProfileTreeItem>
        where TTreeItem : IIfcMappingProfileTreeItem
    {
        /// <summary>
        /// Может ли исполнитель выполнить команду контекстного меню дерева XML-профиля настроек IFC-сопоставлений на
        /// базе указанного элемента дерева XML-профиля настроек IFC-сопоставлений
        /// </summary>
        /// <param name="item">Элемент дерева XML-профиля настроек IFC-сопоставлений</param>
        /// <returns>Значение "Истина", если исполнитель может выполнить команду контекстного меню дерева 
        /// XML-профиля настроек IFC-сопоставлений на базе указанного элемента дерева XML-профиля настроек 
        /// IFC-сопоставлений; значение "Ложь", в противном случае</returns>
        protected abstract bool CanExecuteInner(TTreeItem item);

        /// <summary>
        /// This is the entry point from the menu framework. It narrows the general tree item to
        /// TTreeItem before the derived check runs.
        /// </summary>
        protected override bool CanExecute(IIfcMappingProfileTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // Any item of another type returns false, so the derived CanExecuteInner is only ever
            // called with a TTreeItem.
            if (item is TTreeItem)
            {
                TTreeItem itemImpl = (TTreeItem) item;
                return CanExecuteInner(itemImpl);
            }

            return false;
        }

        /// <summary>
        /// Выполнить команду контекстного меню дерева XML-профиля настроек IFC-сопоставлений на базе указанного
        /// элемента дерева XML-профиля настроек IFC-сопоставлений
        /// </summary>
        /// <param name="item">Элемент дерева XML-профиля настроек IFC-сопоставлений</param>
        protected abstract void ExecuteInner(TTreeItem item);

        protected override Task ExecuteAsync(IIfcMappingProfileTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // This is a direct cast with no type test. It expects the item type that CanExecute
            // accepted; any other type throws InvalidCastException. The work is synchronous, so a
            // completed task is returned.
            ExecuteInner((TTreeItem) item);
            return Task.CompletedTask;
        }
    }
}
