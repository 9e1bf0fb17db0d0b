/*
 * Describes the copy-property-filter context-menu entry. It has a fixed Id, a name from this
 * module's resource strings, the shared copy icon and a root menu location.
 */
using System.Drawing;
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ContextMenu;
using Strings = Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;

internal sealed class DwgViewTemplateCopyPropertyFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    public string Id => "DwgViewTemplateCopyPropertyFilterContextMenuCommand";

    public string Name => Strings.CopyPropertyFilter;

    public Bitmap Icon => Images.Copy;

    /// <summary>
    /// Assigned once when the descriptor is constructed, whereas the other members are evaluated
    /// each time they are read.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();
}
