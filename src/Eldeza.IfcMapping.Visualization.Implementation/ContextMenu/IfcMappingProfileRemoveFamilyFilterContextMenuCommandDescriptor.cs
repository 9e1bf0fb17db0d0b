/*
 * Supplies the menu metadata for removing a family filter from a profile tree item: a constant Id,
 * a label from the resource strings and the cross icon. Unlike the copy, paste and move
 * descriptors, this class is public and not internal.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    public sealed class IfcMappingProfileRemoveFamilyFilterContextMenuCommandDescriptor 
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfileRemoveFamilyFilterContextMenuCommand";

        /// <summary>
        /// Expression-bodied, so the resource string is fetched each time the property is read.
        /// </summary>
        public string Name => Strings.RemoveFamilyFilter;

        public Bitmap Icon => Icons.Cross16;

        /// <summary>
        /// Placed at the root of the menu.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
