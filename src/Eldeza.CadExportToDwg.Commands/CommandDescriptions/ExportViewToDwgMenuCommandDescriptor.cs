/*
 * Describes the project explorer context-menu entry for exporting a view to DWG. It has a fixed
 * id, sits at the root location, and takes its caption and icon from resources.
 */
using Eldeza.ContextMenu;
using Eldeza.CadExportToDwg.Commands.Resources;
using System.Drawing;

namespace Eldeza.CadExportToDwg.Commands.CommandDescriptions;

using ProjectExplorer.ViewModels.ContextMenu;

internal sealed class ExportViewToDwgMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
	public override string Id => "ExportViewToDwgMenuCommand";
	public override ILocation Location { get; } = new RootLocation();
	public override string Name { get; } = Strings.ExportViewToDwg;
	public override Bitmap Icon { get; } = Images.ExportToDWG;
}
