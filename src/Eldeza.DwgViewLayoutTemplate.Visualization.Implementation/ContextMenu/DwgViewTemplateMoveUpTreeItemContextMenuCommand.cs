/*
 * Describes the move-up context-menu entry. Its name and up-arrow icon come from the shared
 * ClientUI common-control resources, and it sits at the root menu location.
 */
using System.Drawing;
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ContextMenu;
using Strings = Eldeza.ClientUI.CommonControls.Resources.Strings;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

internal sealed class DwgViewTemplateMoveUpTreeItemContextMenuCommand : IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    public string Id => "DwgViewTemplateMoveUpTreeItemContextMenuCommand";
    public string Name => Strings.MoveUp;
    public Bitmap Icon => Images.ArrowUp16;
    /// <summary>
    /// A single RootLocation is created per descriptor instance and reused on every read.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();
}
