/*
 * Removes a whole filter through the shape controller. Family filter removal edits the tree
 * directly, but here the change is left to the controller. The entry is always enabled.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewRemoveFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewRemoveFilterContextMenuCommandExecutor : 
        TableViewContextMenuCommandExecutor<TableViewFilterTreeItem>
    {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewRemoveFilterContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController)
        {
            Guard.ThrowIf.Argument.IsNull(shapeController);
            this._shapeController = shapeController;
        }

        /// <summary>
        /// Returns true without looking at the item.
        /// </summary>
        protected override bool CanExecuteInner(TableViewFilterTreeItem item) => true;

        protected override void ExecuteInner(TableViewFilterTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // No owner window is passed, unlike the group removal call.
            this._shapeController.RemoveFilter(item);
        }
    }
}
