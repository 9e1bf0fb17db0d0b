/*
 * Describes the documentation-set export entry: its Id, a root menu location, the localized
 * ExportDocumentationSet text and the ExportProduct icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;
using System.Drawing;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	internal sealed class ExportDocumentationSetToProjectContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
	{
		public override string Id => "ExportDocumentationSetContextMenuCommand";

		public override ILocation Location { get; } = new RootLocation();

		public override string Name { get; } = Strings.ExportDocumentationSet;

		public override Bitmap Icon { get; } = Images.ExportProduct;
	}
}
