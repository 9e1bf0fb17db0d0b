/*
 * Provides the Move Down command for movable tree items. Both the availability check and the move
 * itself go to the shared tree controller, so the controller alone decides whether an item can
 * move down and how the tree changes.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfileMoveDownTreeItemContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileMoveDownTreeItemContextMenuCommandExecutor 
        : IfcMappingProfileContextMenuCommandExecutor<IIfcMappingProfileMovableTreeItem>
    {
        /// <summary>
        /// Held for the executor's lifetime; every check and every move goes through this one
        /// controller.
        /// </summary>
        private readonly IIfcMappingProfileTreeController _treeController;

        public IfcMappingProfileMoveDownTreeItemContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController);
            
            _treeController = treeController;
        }

        /// <summary>
        /// A null item throws before the controller is consulted; otherwise the result is exactly
        /// what CanMoveDown reports.
        /// </summary>
        protected override bool CanExecuteInner(IIfcMappingProfileMovableTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            return _treeController.CanMoveDown(item);
        }

        /// <summary>
        /// The item is handed to the controller unchanged; this method does not check CanMoveDown
        /// again before moving.
        /// </summary>
        protected override void ExecuteInner(IIfcMappingProfileMovableTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _treeController.MoveDown(item);
        }
    }
}
