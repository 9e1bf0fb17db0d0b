/*
 * Describes the context-menu entry for copying a Dwg view, with a fixed Id, a RootLocation and the
 * Strings.CopyView name.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.ProjectDemo.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

public sealed class CopyViewContextMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "CopyViewContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.CopyView;

    /// <summary>
    /// Read from Resources.Images on every access, unlike the other properties, which are set once.
    /// </summary>
    public override Bitmap Icon => Resources.Images.AddCopy;
}
