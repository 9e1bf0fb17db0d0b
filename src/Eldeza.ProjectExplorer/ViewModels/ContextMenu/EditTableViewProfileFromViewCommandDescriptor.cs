/*
 * Describes the edit-profile entry for view items. It uses the same EditProfile text and Edit16
 * icon as the product entry but has its own Id.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;
using System.Drawing;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	public sealed class EditTableViewProfileFromViewCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "EditTableViewProfileFromViewCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.EditProfile;

		public override Bitmap Icon { get; } = Images.Edit16;
	}
}
