/*
 * Describes the documentation set copy entry: Id CopyDocumentationSetCommand, a root location, a
 * caption from this project's resources and the same copy icon as the product copy entry.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

internal sealed class CopyDocumentationSetCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "CopyDocumentationSetCommand";

    public override System.Drawing.Bitmap Icon
        => Images.CopyComponent;

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.CopyDocumentationSet;
}
