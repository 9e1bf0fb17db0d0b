/*
 * Defines the context menu entry that removes an instance filter from the view template tree. The
 * descriptor gives a fixed id, localized name, cross icon and root location. The attribute pairs
 * the executor with that descriptor and the project lifetime tag. The executor handles
 * InstanceFilterTreeItem and delegates both the check and the removal to the tree controller.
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

public sealed class DwgViewTemplateRemoveInstanceFilterContextMenuCommandDescriptor : 
    IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    #region Implementation of IContextMenuCommandDescriptor

    public string Id => "DwgViewTemplateRemoveInstanceFilterContextMenuCommand";
    public string Name => Strings.RemoveInstanceFilter;
    public Bitmap Icon => Images.Cross16;
    /// <summary>
    /// Created once per descriptor instance by the initializer, unlike Name and Icon, which are
    /// read again on each access.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();

    #endregion
}

[ContextMenuCommand(typeof(DwgViewTemplateRemoveInstanceFilterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateRemoveInstanceFilterContextMenuCommandExecutor : 
    DwgViewTemplateContextMenuCommandExecutor<InstanceFilterTreeItem>
{
    private readonly IDwgViewTemplateTreeController _treeController;

    public DwgViewTemplateRemoveInstanceFilterContextMenuCommandExecutor(IDwgViewTemplateTreeController treeController)
    {
        Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));

        _treeController = treeController;
    }

    protected override bool CanExecuteInner(InstanceFilterTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The answer comes wholly from the controller; a null item throws before the controller is
        // asked.
        return _treeController.CanRemoveInstanceFilter(item);
    }

    protected override void ExecuteInner(InstanceFilterTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The controller performs the removal.
        _treeController.RemoveInstanceFilter(item);
    }
}
