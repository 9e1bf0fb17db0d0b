/*
 * Provides the remove command for instance filter tree items. The executor holds no state of its
 * own beyond the tree controller. Both the check and the removal are delegated to that controller,
 * so it alone decides when a filter may be removed and what the removal changes.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfileRemoveInstanceFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileRemoveInstanceFilterContextMenuCommandExecutor 
        : IfcMappingProfileContextMenuCommandExecutor<IfcMappingProfileInstanceFilterTreeItem>
    {
        /// <summary>
        /// Shared by both overrides, so the check and the removal always consult the same
        /// controller.
        /// </summary>
        private readonly IIfcMappingProfileTreeController _treeController;

        public IfcMappingProfileRemoveInstanceFilterContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController);
            
            _treeController = treeController;
        }

        /// <summary>
        /// A null item throws before the controller is asked; otherwise the answer is exactly what
        /// CanRemoveInstanceFilter returns.
        /// </summary>
        protected override bool CanExecuteInner(IfcMappingProfileInstanceFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            return _treeController.CanRemoveInstanceFilter(item);
        }

        /// <summary>
        /// Removal is passed straight to the controller; this method does not repeat the
        /// CanRemoveInstanceFilter check.
        /// </summary>
        protected override void ExecuteInner(IfcMappingProfileInstanceFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _treeController.RemoveInstanceFilter(item);
        }
    }
}
