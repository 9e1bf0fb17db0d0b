/*
 * Describes the product export entry: the Id ExportComponentContextMenuCommand, a root menu
 * location, the localized ExportProduct text and the ExportProduct icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;
using System.Drawing;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	internal sealed class ExportProductToProjectContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "ExportComponentContextMenuCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.ExportProduct;

		public override Bitmap Icon { get; } = Images.ExportProduct;
	}
}
