/*
 * Describes the menu entry for opening a specification view: its identifier, root location, the
 * Strings.OpenSpecification name and the shared open icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    public sealed class OpenSpecificationViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "OpenSpecificationViewContextMenuCommand";

        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Strings.OpenSpecification;

        public override Bitmap Icon { get; } = Images.Open;
    }
}
