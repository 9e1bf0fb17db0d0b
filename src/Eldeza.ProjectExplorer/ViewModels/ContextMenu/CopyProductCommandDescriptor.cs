/*
 * Describes the product copy entry: Id CopyProductCommand, placed at the root location, with a
 * caption from this project's resources and the copy icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class CopyProductCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "CopyProductCommand";

    public override System.Drawing.Bitmap Icon
        => Images.CopyComponent;

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.CopyProduct;
}
