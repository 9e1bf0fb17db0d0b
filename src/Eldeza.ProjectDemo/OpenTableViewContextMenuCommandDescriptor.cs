/*
 * Describes a menu entry with the identifier OpenTableViewContextMenuCommand, a root location, the
 * Strings.OpenSpecification name and the shared open icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    public sealed class OpenTableViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "OpenTableViewContextMenuCommand";

        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Strings.OpenSpecification;

        public override Bitmap Icon { get; } = Images.Open;
    }
}
