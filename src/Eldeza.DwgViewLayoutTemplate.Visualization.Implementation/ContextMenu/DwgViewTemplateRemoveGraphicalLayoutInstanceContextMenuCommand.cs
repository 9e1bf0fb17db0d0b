/*
 * Defines the context menu entry that removes a graphical layout instance from the view template
 * tree. The descriptor supplies the command's fixed id, localized name, cross icon and root menu
 * location. The attribute pairs the executor with that descriptor and the project lifetime tag.
 * The executor works only on GraphicalLayoutInstanceTreeItem. It leaves both the check and the
 * removal to the tree controller.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Strings = Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.Clipboard;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Drawing;
using Eldeza.ClientUI.CommonControls.Resources;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

public sealed class DwgViewTemplateRemoveGraphicalLayoutInstanceContextMenuCommandDescriptor : 
    IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    #region Implementation of IContextMenuCommandDescriptor

    public string Id => "DwgViewTemplateRemoveGraphicalLayoutInstanceContextMenuCommand";
    /// <summary>
    /// Name and Icon are expression-bodied, so each access reads the resource again.
    /// </summary>
    public string Name => Strings.RemoveLayout;
    public Bitmap Icon => Images.Cross16;
    /// <summary>
    /// Location uses an initializer, so one RootLocation is created per descriptor instance and
    /// returned on every access.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();

    #endregion
}

[ContextMenuCommand(typeof(DwgViewTemplateRemoveGraphicalLayoutInstanceContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateRemoveGraphicalLayoutInstanceContextMenuCommandExecutor : 
    DwgViewTemplateContextMenuCommandExecutor<GraphicalLayoutInstanceTreeItem>
{
    private readonly IDwgViewTemplateTreeController _treeController;

    public DwgViewTemplateRemoveGraphicalLayoutInstanceContextMenuCommandExecutor(IDwgViewTemplateTreeController treeController)
    {
        Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));

        _treeController = treeController;
    }

    protected override bool CanExecuteInner(GraphicalLayoutInstanceTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Whether the item may be removed is decided entirely by the controller; this method adds
        // only the null check.
        return _treeController.CanRemoveGraphicalLayoutInstance(item);
    }

    protected override void ExecuteInner(GraphicalLayoutInstanceTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The removal itself happens in the controller, which owns the tree's structure.
        _treeController.RemoveGraphicalLayoutInstance(item);
    }
}
