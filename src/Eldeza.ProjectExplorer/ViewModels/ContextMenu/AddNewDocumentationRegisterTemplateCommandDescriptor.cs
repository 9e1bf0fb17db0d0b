/*
 * Describes a context-menu entry for creating a documentation register template. Id is a fixed
 * string and Location is a RootLocation, while the name and the icon bitmap come from resource
 * classes.
 */
namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddNewDocumentationRegisterTemplateCommandDescriptor: ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
    {
        get
        {
            return "AddNewDocumentationRegisterTemplateCommand";
        }
    }

    public override Eldeza.ContextMenu.ILocation Location { get; } = new global::Eldeza.ContextMenu.RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.CreateDocumentationRegisterTemplate;

    public override System.Drawing.Bitmap Icon { get; } = Eldeza.ProjectExplorer.Resources.Images.AddNewDocumentationRegisterTemplate;
}
