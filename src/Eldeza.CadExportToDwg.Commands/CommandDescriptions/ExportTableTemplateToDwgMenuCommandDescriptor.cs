/*
 * Describes the project explorer context-menu entry for exporting a table template to DWG. It
 * gives the entry a fixed id, places it at the root menu location, and takes its caption and icon
 * from resources.
 */
using Eldeza.ContextMenu;
using Eldeza.CadExportToDwg.Commands.Resources;
using System.Drawing;

namespace Eldeza.CadExportToDwg.Commands.CommandDescriptions;

using ProjectExplorer.ViewModels.ContextMenu;

internal sealed class ExportTableTemplateToDwgMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
	public override string Id => "ExportTableTemplateToDwgMenuCommand";
	public override ILocation Location { get; } = new RootLocation();
	public override string Name { get; } = Strings.ExportTableTemplateToDwg;
	public override Bitmap Icon { get; } = Images.ExportTableTemplateToDwg;
}
