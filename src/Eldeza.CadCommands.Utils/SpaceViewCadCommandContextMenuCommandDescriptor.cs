/*
 * Base descriptor for space-view CAD commands in the project explorer context menu; every derived
 * command sits at the menu's root location.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadCommands.Utils;

public abstract class SpaceViewCadCommandContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override ILocation Location { get; } = new RootLocation();
}
