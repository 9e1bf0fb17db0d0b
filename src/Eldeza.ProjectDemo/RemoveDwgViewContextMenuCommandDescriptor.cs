/*
 * Describes the view deletion menu entry with the identifier RemoveViewContextMenuCommand, the
 * Strings.DeleteView name, the Delete icon from the project explorer resources and a root
 * location.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    public sealed class RemoveDwgViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "RemoveViewContextMenuCommand";

        public override string Name { get; } = Strings.DeleteView;

        public override Bitmap Icon { get; } = Eldeza.ProjectExplorer.Resources.Images.Delete;

        public override ILocation Location { get; } = new RootLocation();
    }
}
