/*
 * Moves a column down through the shape controller, but only when the column is not the last item
 * of its parent TableShapeTreeItem. The attribute registers it for the project lifetime scope.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Linq;
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewDownColumnContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewDownColumnContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewColumnTreeItem>
    {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewDownColumnContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController)
        {
            Guard.ThrowIf.Argument.IsNull(shapeController);
            this._shapeController = shapeController;
        }

        protected override bool CanExecuteInner(TableViewColumnTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The column needs a TableShapeTreeItem parent, otherwise GetParentOrThrow throws. For
            // items A, B, C this returns false for C and true for A and B.
            return item.GetParentOrThrow<TableShapeTreeItem>().Items.LastOrDefault() != item;
        }

        protected override void ExecuteInner(TableViewColumnTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The same position check runs again, so a request for the last column is dropped and
            // DownColumn is not called.
            if (this.CanExecuteInner(item))
            {
                this._shapeController.DownColumn(item);
            }
        }
    }
}
