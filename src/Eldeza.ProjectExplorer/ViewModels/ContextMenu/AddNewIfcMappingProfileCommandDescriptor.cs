/*
 * Describes a context-menu entry for creating an Ifc mapping profile. It has a fixed Id string and
 * a RootLocation, and reads its name and icon from resource classes.
 */
namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddNewIfcMappingProfileCommandDescriptor: ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
    {
        get
        {
            return "AddNewIfcMappingProfileCommand";
        }
    }

    public override Eldeza.ContextMenu.ILocation Location { get; } = new global::Eldeza.ContextMenu.RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.CreateIfcMappingProfile;

    public override System.Drawing.Bitmap Icon { get; } = Eldeza.ProjectExplorer.Resources.Images.AddNewIfcMappingProfile;
}
