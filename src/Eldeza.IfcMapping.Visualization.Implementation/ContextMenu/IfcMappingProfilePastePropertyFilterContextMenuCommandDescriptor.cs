/*
 * Describes the paste-property-filter menu entry for profile tree items with a constant Id, a
 * resource label and the paste icon. The property filter paste executor names this type in its
 * attribute, so that paste logic runs when this entry is chosen.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    internal sealed class IfcMappingProfilePastePropertyFilterContextMenuCommandDescriptor
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfilePastePropertyFilterContextMenuCommand";

        public string Name => Strings.PastePropertyFilter;

        /// <summary>
        /// The paste translation rule entry uses the same paste icon, so only the Name tells the
        /// two paste entries apart.
        /// </summary>
        public Bitmap Icon => Icons.Paste;

        /// <summary>
        /// Shown at the root level of the menu.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
