/*
 * Describes the paste-property-filter context-menu entry. It has a fixed Id, a name from this
 * module's resource strings, the shared paste icon and a root menu location.
 */
using System.Drawing;
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.ContextMenu;
using Strings = Eldeza.DwgViewLayoutTemplate.Visualization.Resources.Strings;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ContextMenu;
    
internal sealed class DwgViewTemplatePastePropertyFilterContextMenuCommandDescriptor : IContextMenuCommandDescriptor<IDwgViewTemplateTreeItem>
{
    public string Id => "DwgViewTemplatePastePropertyFilterContextMenuCommand";

    public string Name => Strings.PastePropertyFilter;

    public Bitmap Icon => Images.Paste;
    
    /// <summary>
    /// Instantiated once per descriptor, while Id, Name and Icon are re-read on each access.
    /// </summary>
    public ILocation Location { get; } = new RootLocation();
}
