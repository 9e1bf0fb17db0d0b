/*
 * Abstract descriptor for project explorer tree item commands. Derived descriptors must override
 * its identifier, location, name and icon.
 */
using Eldeza.ContextMenu;
using System.Drawing;

//Keep the same namespace for derived classes
namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

public abstract class ProjectExplorerTreeItemContextMenuCommandDescriptor : IProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public abstract string Id { get; }
    public abstract ILocation Location { get; }
    public abstract string Name { get; }
    public abstract Bitmap Icon { get; }
}
