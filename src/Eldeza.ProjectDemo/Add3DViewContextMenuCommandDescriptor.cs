/*
 * Supplies the fixed metadata of the add-3D-view context-menu entry: a text identifier, a root
 * menu location, a localized display name and an icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.ProjectDemo;

internal sealed class Add3DViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id { get; } = "Add3DViewContextMenuCommand";


    public override ILocation Location { get; } = new RootLocation();


    public override string Name { get; } = Resources.Strings.Add3DView;


    public override System.Drawing.Bitmap Icon { get; } = ProjectExplorer.Resources.Images._3dView;
}
