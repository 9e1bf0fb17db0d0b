/*
 * Describes the project explorer context-menu entry for exporting a parametric graphic to DWG. It
 * gives the entry a fixed id, places it at the root menu location, and takes its caption and icon
 * from resources.
 */
using Eldeza.ContextMenu;
using Eldeza.CadExportToDwg.Commands.Resources;
using System.Drawing;

namespace Eldeza.CadExportToDwg.Commands.CommandDescriptions;

using ProjectExplorer.ViewModels.ContextMenu;

internal sealed class ExportParametricGraphicToDwgMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
	public override string Id => "ExportParametricGraphicToDwgMenuCommand";
	public override ILocation Location { get; } = new RootLocation();
	/// <summary>
	/// Name and Icon are read from resources once, when each descriptor instance is constructed,
	/// while Id is returned on each access.
	/// </summary>
	public override string Name { get; } = Strings.ExportParametricGraphicToDwg;
	public override Bitmap Icon { get; } = Images.ExportToDWG;
}
