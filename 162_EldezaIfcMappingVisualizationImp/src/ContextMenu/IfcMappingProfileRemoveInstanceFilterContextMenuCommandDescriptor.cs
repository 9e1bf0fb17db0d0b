using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    public sealed class IfcMappingProfileRemoveInstanceFilterContextMenuCommandDescriptor 
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The Id is derived from a type name, so renaming that type changes the Id.
        /// </summary>
        public string Id => nameof (IfcMappingProfileRemoveInstanceFilterContextMenuCommand);

        public string Name => Strings.RemoveInstanceFilter;

        public Bitmap Icon => Icons.Cross16;

        /// <summary>
        /// Placed at the root of the menu.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
