/*
 * Moves a column up through the shape controller when it is not the first item of its parent
 * TableShapeTreeItem. It mirrors the move-down executor, with the first item in place of the last.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Linq;
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewUpColumnContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewUpColumnContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewColumnTreeItem>
    {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewUpColumnContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController)
        {
            Guard.ThrowIf.Argument.IsNull(shapeController);
            this._shapeController = shapeController;
        }

        protected override bool CanExecuteInner(TableViewColumnTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // For columns A, B, C this returns false for A and true for B and C. A missing
            // TableShapeTreeItem parent throws.
            return item.GetParentOrThrow<TableShapeTreeItem>().Items.FirstOrDefault() != item;
        }

        protected override void ExecuteInner(TableViewColumnTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Running the check again keeps UpColumn from being called for the first column.
            if (this.CanExecuteInner(item))
            {
                this._shapeController.UpColumn(item);
            }
        }
    }
}
