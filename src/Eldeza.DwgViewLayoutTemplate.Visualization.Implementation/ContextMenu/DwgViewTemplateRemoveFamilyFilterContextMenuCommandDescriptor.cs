/*
 * Describes the remove-family-filter context-menu entry, with a cross icon, a name from this
 * module's resource strings and a root menu location. Unlike the other descriptors here it is
 * declared public, while its executor stays internal.
 */
using System.Drawing;
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ContextMenu;
using Strings = Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;
    
public sealed class DwgViewTemplateRemoveFamilyFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    public string Id => "DwgViewTemplateRemoveFamilyFilterContextMenuCommand";

    public string Name => Strings.RemoveFamilyFilter;

    public Bitmap Icon => Images.Cross16;

    /// <summary>
    /// Created once with the instance rather than on each read.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();
}
