/*
 * Supplies the menu metadata for moving a profile tree item up: a constant Id, a label from the
 * resource strings and an upward arrow icon. It differs from the move-down descriptor only in its
 * Id, label and arrow direction.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    internal sealed class IfcMappingProfileMoveUpTreeItemContextMenuCommandDescriptor 
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfileMoveUpTreeItemContextMenuCommand";

        /// <summary>
        /// Read from the resource class on every access; no label is cached on the descriptor.
        /// </summary>
        public string Name => Strings.MoveUp;

        public Bitmap Icon => Icons.ArrowUp16;

        /// <summary>
        /// Shown at the top level of the menu.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
