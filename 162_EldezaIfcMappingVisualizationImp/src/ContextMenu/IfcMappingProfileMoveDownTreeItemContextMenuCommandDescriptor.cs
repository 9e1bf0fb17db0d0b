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
        /// The Id is the name of a command type, so renaming that type changes the Id that menus
        /// and lookups match on.
        /// </summary>
        public string Id => nameof (IfcMappingProfileMoveDownTreeItemContextMenuCommand);

        public string Name => Strings.MoveDown;

        public Bitmap Icon => Icons.ArrowDown16;

        /// <summary>
        /// Placed at the root of the menu rather than in a submenu.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
