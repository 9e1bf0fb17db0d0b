/*
 * Describes the entry for editing a joint elements selection profile: Id
 * EditJointElementsSelectionProfileCommand, a root location, a caption from this project's
 * resources and the generic edit icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class EditJointElementsSelectionProfileCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "EditJointElementsSelectionProfileCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.EditJointElementsSelectionProfile;

    public override System.Drawing.Bitmap Icon { get; } = Images.Edit16;
}
