/*
 * Describes a root-level project explorer context-menu entry for adding a point-based graphical
 * layout instance, with its id, localized name and add-element icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands
{
	public sealed class AddPointBasedGraphicalLayoutInstanceContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "AddPointBasedGraphicalLayoutInstanceContextMenuCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.AddPointBasedGraphicalLayoutInstance;

		public override System.Drawing.Bitmap Icon { get; } = Images.AddNewElement;
	}
}
