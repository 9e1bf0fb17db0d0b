/*
 * Describes the Move Down command to the context menu: a fixed identifier, a localized name from
 * the resource strings, the downward arrow icon, and a place at the menu root.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    internal sealed class IfcMappingProfileMoveDownTreeItemContextMenuCommandDescriptor 
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfileMoveDownTreeItemContextMenuCommand";

        public string Name => Strings.MoveDown;

        public Bitmap Icon => Icons.ArrowDown16;

        /// <summary>
        /// The initializer runs once per descriptor, so every read returns the same RootLocation
        /// instance.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
