/*
 * Removes a TableViewConsiderableGroupTreeItem through the shape controller and passes the owner
 * window along. The menu entry is enabled for every such item.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewRemoveGroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewRemoveGroupContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewConsiderableGroupTreeItem>
    {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewRemoveGroupContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController)
        {
            Guard.ThrowIf.Argument.IsNull(shapeController);
            this._shapeController = shapeController;
        }

        /// <summary>
        /// Any limit on removing groups is left to RemoveGroup.
        /// </summary>
        protected override bool CanExecuteInner(TableViewConsiderableGroupTreeItem item) => true;

        protected override void ExecuteInner(TableViewConsiderableGroupTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The parent window goes to the controller together with the group.
            this._shapeController.RemoveGroup(item, parent);
        }
    }
}
