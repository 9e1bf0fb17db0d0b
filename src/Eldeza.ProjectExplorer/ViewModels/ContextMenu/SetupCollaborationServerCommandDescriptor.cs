/*
 * Overrides the abstract tree item descriptor for the set up collaboration server entry. It has a
 * constant identifier, and its root location, localized name and icon are created once per
 * instance.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class SetupCollaborationServerCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "SetupCollaborationServerCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.SetupCollaborationServer;

    public override Bitmap Icon { get; } = Images.SetupCollaborationServer;
}
