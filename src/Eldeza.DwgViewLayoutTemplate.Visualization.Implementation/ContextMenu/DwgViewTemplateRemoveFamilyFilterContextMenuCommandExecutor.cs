/*
 * Context-menu executor that removes a family filter from the DWG view template tree through the
 * tree controller. It is typed to the concrete FamilyFilterTreeItem, which is narrower than the
 * FamilyFilterTreeItemBase accepted by the copy command. The controller's CanRemoveFamilyFilter
 * alone decides whether removal is offered.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ContextMenu;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

[ContextMenuCommand(typeof(DwgViewTemplateRemoveFamilyFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class
    DwgViewTemplateRemoveFamilyFilterContextMenuCommandExecutor : DwgViewTemplateContextMenuCommandExecutor<
        FamilyFilterTreeItem>
{
    private readonly IDwgViewTemplateTreeController _treeController;

    public DwgViewTemplateRemoveFamilyFilterContextMenuCommandExecutor(IDwgViewTemplateTreeController treeController)
    {
        Guard.ThrowIf.Argument.IsNull(treeController);

        _treeController = treeController;
    }

    protected override bool CanExecuteInner(FamilyFilterTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Apart from the null check, the enabled state is whatever the controller returns for this
        // item.
        return _treeController.CanRemoveFamilyFilter(item);
    }

    protected override void ExecuteInner(FamilyFilterTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Removal goes straight to the controller, with no confirmation step in this executor.
        _treeController.RemoveFamilyFilter(item);
    }
}
