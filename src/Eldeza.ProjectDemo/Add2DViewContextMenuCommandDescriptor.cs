/*
 * Supplies the fixed metadata of the add-2D-view context-menu entry: a text identifier, a root
 * menu location, a localized display name and an icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.ProjectDemo;

internal sealed class Add2DViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id { get; } = "Add2DViewContextMenuCommand";


    public override ILocation Location { get; } = new RootLocation();


    public override string Name { get; } = Resources.Strings.Add2DView;


    public override System.Drawing.Bitmap Icon { get; } = ProjectExplorer.Resources.Images._2dView;
}
