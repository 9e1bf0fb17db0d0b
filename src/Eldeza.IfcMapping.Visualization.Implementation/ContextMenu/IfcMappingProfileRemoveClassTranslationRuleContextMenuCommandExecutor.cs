/*
 * Provides the remove command for class translation rule tree items. The executor holds no state
 * of its own beyond the tree controller. Both the check and the removal are delegated to that
 * controller, so it alone decides when a rule may be removed and what the removal changes.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    [ContextMenuCommand(typeof(IfcMappingProfileRemoveClassTranslationRuleContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileRemoveClassTranslationRuleContextMenuCommandExecutor 
        : IfcMappingProfileContextMenuCommandExecutor<IfcMappingProfileClassTranslationRuleTreeItem>
    {
        /// <summary>
        /// Shared by both overrides, so the check and the removal always consult the same
        /// controller.
        /// </summary>
        private readonly IIfcMappingProfileTreeController _treeController;

        public IfcMappingProfileRemoveClassTranslationRuleContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController)
        {
            Guard.ThrowIf.Argument.IsNull(treeController);

            _treeController = treeController;
        }

        /// <summary>
        /// A null item throws before the controller is asked; otherwise the answer is exactly what
        /// CanRemoveClassTranslationRule returns.
        /// </summary>
        protected override bool CanExecuteInner(IfcMappingProfileClassTranslationRuleTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            return _treeController.CanRemoveClassTranslationRule(item);
        }

        /// <summary>
        /// Removal is passed straight to the controller; this method does not repeat the
        /// CanRemoveClassTranslationRule check.
        /// </summary>
        protected override void ExecuteInner(IfcMappingProfileClassTranslationRuleTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _treeController.RemoveClassTranslationRule(item);
        }
    }
}
