/*
 * Describes the project-explorer context-menu entry for product settings: a fixed id, placement at
 * the menu root, and a name and icon taken from the project's resources.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public sealed class ShowProductSettingsContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "ShowProductSettingsContextMenuCommand";
    public override ILocation Location { get; } = new RootLocation();
    public override string Name { get; } = Strings.ElementSettings;
    public override Bitmap Icon { get; } = Images.ComponentConfigurator;
}
