/*
 * Describes the Copy Property Filter command to the context menu: a fixed identifier, a localized
 * name from the resource strings, the shared copy icon, and a place at the menu root.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    internal sealed class IfcMappingProfileCopyPropertyFilterContextMenuCommandDescriptor 
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfileCopyPropertyFilterContextMenuCommand";

        public string Name => Strings.CopyPropertyFilter;

        public Bitmap Icon => Icons.Copy;

        /// <summary>
        /// The initializer runs once per descriptor, so every read returns the same RootLocation
        /// instance.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
