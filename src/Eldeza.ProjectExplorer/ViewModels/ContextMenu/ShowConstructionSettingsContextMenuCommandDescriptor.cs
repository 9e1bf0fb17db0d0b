/*
 * Describes the root-level context menu entry that opens the construction configurator.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Menu entry for constructions; it shares the component configurator icon.
/// </summary>
public sealed class ShowConstructionSettingsContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "ShowConstructionSettingsContextMenuCommand";
    /// <summary>
    /// Location, Name and Icon are initialized once, when the descriptor is constructed; only Id is
    /// recomputed on each read.
    /// </summary>
    public override ILocation Location { get; } = new RootLocation();
    public override string Name { get; } = Strings.ConstructionConfigurator;
    public override Bitmap Icon { get; } = Images.ComponentConfigurator;
}
