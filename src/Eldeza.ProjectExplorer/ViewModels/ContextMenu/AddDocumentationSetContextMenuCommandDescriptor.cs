/*
 * Describes a context-menu entry for adding a documentation set. It sets a fixed Id string and a
 * RootLocation, and reads its display name and bitmap icon from resource classes.
 */
namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class AddDocumentationSetContextMenuCommandDescriptor: ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id
    {
        get
        {
            return "AddDocumentationSetContextMenuCommand";
        }
    }

    public override Eldeza.ContextMenu.ILocation Location { get; } = new global::Eldeza.ContextMenu.RootLocation();

    public override string Name { get; } = Eldeza.Editor.Basic.Events.Resources.Strings.AddDocumentationSetCommand;

    public override System.Drawing.Bitmap Icon { get; } = Eldeza.ProjectExplorer.Resources.Images.DocumentationSet;
}
