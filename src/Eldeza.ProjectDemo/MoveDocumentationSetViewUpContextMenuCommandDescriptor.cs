/*
 * Describes the move-up menu entry with its identifier string, a root menu location, the localized
 * Strings.MoveUp name and the move-up icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    internal sealed class MoveDocumentationSetViewUpContextMenuCommandDescriptor :
        ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "MoveDocumentationSetViewUpContextMenuCommand";

        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Strings.MoveUp;

        public override Bitmap Icon { get; } = Images.MoveDocumentationSetViewUp;
    }
}
