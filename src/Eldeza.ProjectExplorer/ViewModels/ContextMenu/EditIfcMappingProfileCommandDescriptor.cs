/*
 * Describes the entry for editing an IFC mapping profile: Id EditIfcMappingProfileCommand, a root
 * location, a caption from this project's resources and the generic edit icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class EditIfcMappingProfileCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "EditIfcMappingProfileCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.EditIfcMappingProfile;

    public override System.Drawing.Bitmap Icon { get; } = Images.Edit16;
}
