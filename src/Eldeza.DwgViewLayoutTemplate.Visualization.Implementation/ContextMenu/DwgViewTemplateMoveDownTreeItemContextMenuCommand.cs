/*
 * Describes the move-down context-menu entry. Unlike the filter descriptors, its name and
 * down-arrow icon come from the shared ClientUI common-control resources rather than this module's
 * strings, and it sits at the root menu location.
 */
using System.Drawing;
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ContextMenu;
using Strings = Eldeza.ClientUI.CommonControls.Resources.Strings;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

internal sealed class DwgViewTemplateMoveDownTreeItemContextMenuCommand : IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    public string Id => "DwgViewTemplateMoveDownTreeItemContextMenuCommand";
    public string Name => Strings.MoveDown;
    public Bitmap Icon => Images.ArrowDown16;
    /// <summary>
    /// Built once per instance; the three members above are read afresh on each access.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();
}
