/*
 * Context-menu executor that moves a DWG view template tree item down through the tree controller.
 * It only handles items implementing IDwgViewTemplateMovableTreeItem. The controller's CanMoveDown
 * decides whether the entry is enabled, and MoveDown performs the change.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ContextMenu;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

[ContextMenuCommand(typeof(DwgViewTemplateMoveDownTreeItemContextMenuCommand), typeof(IProjectLifetimeTag))]
internal sealed class
    DwgViewTemplateMoveDownTreeItemContextMenuCommandExecutor : DwgViewTemplateContextMenuCommandExecutor<
        IDwgViewTemplateMovableTreeItem>
{
    private readonly IDwgViewTemplateTreeController _treeController;

    public DwgViewTemplateMoveDownTreeItemContextMenuCommandExecutor(IDwgViewTemplateTreeController treeController)
    {
        Guard.ThrowIf.Argument.IsNull(treeController);

        _treeController = treeController;
    }

    protected override bool CanExecuteInner(IDwgViewTemplateMovableTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Positions and limits are not inspected here; the controller's answer is returned
        // unchanged.
        return _treeController.CanMoveDown(item);
    }

    protected override void ExecuteInner(IDwgViewTemplateMovableTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The tree change happens inside the controller, and this executor keeps no state about
        // it.
        _treeController.MoveDown(item);
    }
}
