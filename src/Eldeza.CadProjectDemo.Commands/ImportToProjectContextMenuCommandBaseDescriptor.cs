using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Defines a base class for command descriptors that import to project.
/// </summary>
public abstract class ImportToProjectContextMenuCommandBaseDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <summary>
    /// Import commands are offered only at the root of the project explorer tree, whatever item the
    /// menu was opened on.
    /// </summary>
    public override ILocation Location { get; } = new RootLocation();
}
