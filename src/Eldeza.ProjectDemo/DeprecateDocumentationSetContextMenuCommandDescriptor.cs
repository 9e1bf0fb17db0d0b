/*
 * Describes the internal context-menu entry for deleting a documentation set: a fixed Id, the
 * localized Strings.DeleteDocumentationSet name, the Delete image and a RootLocation, used by
 * DeprecateDocumentationSetContextMenuCommandExecutor.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

internal sealed class DeprecateDocumentationSetContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "DeprecateDocumentationSetContextMenuCommand";

    public override string Name { get; } = Strings.DeleteDocumentationSet;

    public override Bitmap Icon { get; } = ProjectExplorer.Resources.Images.Delete;

    public override ILocation Location { get; } = new RootLocation();
}
