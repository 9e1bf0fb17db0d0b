/*
 * Provides the remove command for family filter tree items. The executor holds no state of its own
 * beyond the tree controller. Both the check and the removal are delegated to that controller, so
 * it alone decides when a filter may be removed.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfileRemoveFamilyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileRemoveFamilyFilterContextMenuCommandExecutor 
        : IfcMappingProfileContextMenuCommandExecutor<IfcMappingProfileFamilyFilterTreeItem>
    {
        /// <summary>
        /// Shared by both overrides, so the check and the removal always consult the same
        /// controller.
        /// </summary>
        private readonly IIfcMappingProfileTreeController _treeController;

        public IfcMappingProfileRemoveFamilyFilterContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController);

            _treeController = treeController;
        }

        /// <summary>
        /// A null item throws before the controller is asked; otherwise the answer is exactly what
        /// CanRemoveFamilyFilter returns.
        /// </summary>
        protected override bool CanExecuteInner(IfcMappingProfileFamilyFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            return _treeController.CanRemoveFamilyFilter(item);
        }

        /// <summary>
        /// Removal is passed straight to the controller; this method does not repeat the
        /// CanRemoveFamilyFilter check.
        /// </summary>
        protected override void ExecuteInner(IfcMappingProfileFamilyFilterTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _treeController.RemoveFamilyFilter(item);
        }
    }
}
