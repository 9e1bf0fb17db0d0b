/*
 * Describes the root-construction entry of the project explorer tree item context menu: a fixed
 * identifier, a root menu location, and a localized caption and icon read from resources.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

internal sealed class AddRootConstructionCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
	public override string Id => "AddRootConstructionCommand";

	public override ILocation Location { get; } = new RootLocation();

	public override string Name { get; } = Strings.AddRootConstructionMenuItem;

	public override Bitmap Icon { get; } = Images.AddRootConstruction;
}
