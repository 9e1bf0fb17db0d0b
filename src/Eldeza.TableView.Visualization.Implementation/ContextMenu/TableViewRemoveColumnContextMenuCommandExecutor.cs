/*
 * Removes a column by handing it to the shape controller. Because the entry is always enabled, any
 * refusal to remove comes from RemoveColumn itself and not from a disabled menu item.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewRemoveColumnContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewRemoveColumnContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewColumnTreeItem>
    {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewRemoveColumnContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController)
        {
            Guard.ThrowIf.Argument.IsNull(shapeController);
            this._shapeController = shapeController;
        }

        /// <summary>
        /// The item is never read, so this returns true for any input, including null.
        /// </summary>
        protected override bool CanExecuteInner(TableViewColumnTreeItem item)
        {
            // Чтобы было видно, почему не работает удаление столбцов, проверку разместить тут нельзя
            return true;
        }

        protected override void ExecuteInner(TableViewColumnTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Any rule that blocks removal is applied behind this call.
            this._shapeController.RemoveColumn(item);
        }
    }
}
