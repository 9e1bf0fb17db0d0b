/*
 * Describes the context-menu entry for deleting products other than documentation sets: a fixed
 * Id, the Strings.DeleteProduct name, the Delete image and a RootLocation, used by
 * DeprecateProductContextMenuCommandExecutor.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

public sealed class DeprecateProductContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "DeprecateProductContextMenuCommand";

    public override string Name { get; } = Strings.DeleteProduct;

    public override Bitmap Icon { get; } = ProjectExplorer.Resources.Images.Delete;

    public override ILocation Location { get; } = new RootLocation();
}
