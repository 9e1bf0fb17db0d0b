/*
 * Describes the menu entry for opening a Dwg view: its identifier, root location, the
 * Strings.OpenDwg name and the shared open icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    public sealed class OpenDwgViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "OpenDwgViewContextMenuCommand";

        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Strings.OpenDwg;

        public override Bitmap Icon { get; } = Images.Open;
    }
}
