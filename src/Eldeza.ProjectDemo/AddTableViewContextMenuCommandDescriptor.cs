/*
 * Describes the context-menu entry for adding a table view, which
 * AddTableViewContextMenuCommandExecutor names in its attribute: a fixed Id, a RootLocation, the
 * localized Strings.AddTableView name and the specification image.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

public sealed class AddTableViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "AddTableViewContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.AddTableView;

    public override Bitmap Icon { get; } = ProjectExplorer.Resources.Images.Specification;
}
