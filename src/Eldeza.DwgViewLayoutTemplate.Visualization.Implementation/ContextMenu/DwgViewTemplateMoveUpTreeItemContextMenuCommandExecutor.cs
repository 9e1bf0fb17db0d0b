/*
 * Context-menu executor that moves a movable DWG view template tree item up through the tree
 * controller. It mirrors the move-down executor, calling CanMoveUp for the enabled state and
 * MoveUp for the action, with the same restriction to IDwgViewTemplateMovableTreeItem.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ContextMenu;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

[ContextMenuCommand(typeof(DwgViewTemplateMoveUpTreeItemContextMenuCommand), typeof(IProjectLifetimeTag))]
internal sealed class
    DwgViewTemplateMoveUpTreeItemContextMenuCommandExecutor : DwgViewTemplateContextMenuCommandExecutor<
        IDwgViewTemplateMovableTreeItem>
{
    private readonly IDwgViewTemplateTreeController _treeController;

    public DwgViewTemplateMoveUpTreeItemContextMenuCommandExecutor(IDwgViewTemplateTreeController treeController)
    {
        Guard.ThrowIf.Argument.IsNull(treeController);

        _treeController = treeController;
    }

    protected override bool CanExecuteInner(IDwgViewTemplateMovableTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The executor defers entirely to the controller, after rejecting a null item.
        return _treeController.CanMoveUp(item);
    }

    protected override void ExecuteInner(IDwgViewTemplateMovableTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Any effect on the tree and its display is handled by the controller.
        _treeController.MoveUp(item);
    }
}
