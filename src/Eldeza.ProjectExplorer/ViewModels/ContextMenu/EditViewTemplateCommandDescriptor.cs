/*
 * Describes the edit-view-template context-menu entry: a fixed Id, a root menu location, the
 * localized EditViewTemplate text and the Edit16 icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;
using System.Drawing;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	public sealed class EditViewTemplateCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "EditViewTemplateCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.EditViewTemplate;

		public override Bitmap Icon { get; } = Images.Edit16;
	}
}
