/*
 * Describes a context-menu entry for creating a documentation project. It has a fixed Id string
 * and a RootLocation, and takes its name and icon from resource classes.
 */
namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddNewDocumentationProjectCommandDescriptor: ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
    {
        get
        {
            return "AddNewDocumentationProjectCommand";
        }
    }

    public override Eldeza.ContextMenu.ILocation Location { get; } = new global::Eldeza.ContextMenu.RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.CreateDocumentationProjectCommand;

    public override System.Drawing.Bitmap Icon { get; } = Eldeza.ProjectExplorer.Resources.Images.DocumentationProject;
}
