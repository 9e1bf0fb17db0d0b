/*
 * Describes the edit-profile context-menu entry for table view profiles: a fixed Id, a root menu
 * location, the localized EditProfile text and the Edit16 icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;
using System.Drawing;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	public sealed class EditTableViewProfileCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "EditTableViewProfileCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.EditProfile;

		public override Bitmap Icon { get; } = Images.Edit16;
	}

}
