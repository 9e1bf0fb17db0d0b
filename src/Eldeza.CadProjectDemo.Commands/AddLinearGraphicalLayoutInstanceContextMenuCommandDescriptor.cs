/*
 * Describes a root-level project explorer context-menu entry for adding a linear graphical layout
 * instance, with its id, localized name and add-element icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands
{
	public sealed class AddLinearGraphicalLayoutInstanceContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "AddLinearGraphicalLayoutInstanceContextMenuCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.AddLinearGraphicalLayoutInstance;

		public override System.Drawing.Bitmap Icon { get; } = Images.AddNewElement;
	}
}
