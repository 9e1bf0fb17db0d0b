/*
 * Describes the table view profile creation entry: Id AddNewTableViewProfileCommand, placed at the
 * root location, captioned from the editor events resources and shown with the table view profile
 * icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddNewTableViewProfileCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "AddNewTableViewProfileCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.CreateTableViewProfile;

    public override System.Drawing.Bitmap Icon { get; } = Images.AddNewTableViewProfile;
}
