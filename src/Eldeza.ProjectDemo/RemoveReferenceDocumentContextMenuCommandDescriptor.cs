/*
 * Describes a menu entry with the identifier RemoveReferenceDocumentContextMenuCommand, the
 * Strings.DeleteView name, the project explorer Delete icon and a root location.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.ProjectDemo
{
    internal sealed class RemoveReferenceDocumentContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "RemoveReferenceDocumentContextMenuCommand";

        public override string Name { get; } = Strings.DeleteView;

        public override Bitmap Icon { get; } = Eldeza.ProjectExplorer.Resources.Images.Delete;

        public override ILocation Location { get; } = new RootLocation();
    }
}
