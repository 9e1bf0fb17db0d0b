/*
 * Moves a group down through the shape controller. Unlike the column variant, which inspects the
 * tree itself, this executor leaves the decision to the controller's CanDownGroup.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Windows;
    using Eldeza.ContextMenu;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.TableView.Visualization.Implementation.TreeItems;

    [ContextMenuCommand(typeof(TableViewDownGroupContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class TableViewDownGroupContextMenuCommandExecutor :
        TableViewContextMenuCommandExecutor<TableViewConsiderableGroupTreeItem>
    {
        private readonly IConcurrentTableViewShapeController _shapeController;

        public TableViewDownGroupContextMenuCommandExecutor(IConcurrentTableViewShapeController shapeController)
        {
            Guard.ThrowIf.Argument.IsNull(shapeController);
            this._shapeController = shapeController;
        }

        protected override bool CanExecuteInner(TableViewConsiderableGroupTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // The position rule for groups lives wholly in the controller.
            return this._shapeController.CanDownGroup(item);
        }

        protected override void ExecuteInner(TableViewConsiderableGroupTreeItem item, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Guarded by the same controller check, so DownGroup is never called for a group that
            // the controller refuses to move.
            if (this.CanExecuteInner(item))
            {
                this._shapeController.DownGroup(item);
            }
        }
    }
}
