/*
 * Describes the move-down menu entry with its identifier string, a root menu location, the
 * localized Strings.MoveDown name and the move-down icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    internal sealed class MoveDocumentationSetViewDownContextMenuCommandDescriptor :
        ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "MoveDocumentationSetViewDownContextMenuCommand";

        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Strings.MoveDown;

        public override Bitmap Icon { get; } = Images.MoveDocumentationSetViewDown;
    }
}
