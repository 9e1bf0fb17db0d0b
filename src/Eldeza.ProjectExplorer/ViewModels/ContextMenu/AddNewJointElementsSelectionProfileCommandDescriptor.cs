/*
 * Describes the context menu entry for creating a joint elements selection profile. It gives the
 * entry a fixed Id, places it at a root location, takes its localized caption from the editor
 * events resources and uses the matching icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddNewJointElementsSelectionProfileCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
        => "AddNewJointElementsSelectionProfileCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.CreateJointElementsSelectionProfile;

    public override System.Drawing.Bitmap Icon { get; } = Images.AddNewJointElementsSelectionProfile;
}
