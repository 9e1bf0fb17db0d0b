/*
 * Describes the internal context-menu entry for copying a reference document, with a fixed Id, a
 * RootLocation and the AddCopy image. Its name reuses Strings.CopyView, the same label as the
 * copy-view entry.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

internal sealed class CopyReferenceDocumentContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "CopyReferenceDocumentContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.CopyView;

    public override Bitmap Icon { get; } = Images.AddCopy;
}
