/*
 * Describes the paste-property-translation-rule menu entry for profile tree items. The property
 * translation rule paste executor binds to this type through its attribute and reads the clipboard
 * that the matching copy command fills within the same project scope.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    internal sealed class IfcMappingProfilePastePropertyTranslationRuleContextMenuCommandDescriptor
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfilePastePropertyTranslationRuleContextMenuCommand";

        /// <summary>
        /// Evaluated on each read, so the label comes from the resource class whenever the menu
        /// asks for it.
        /// </summary>
        public string Name => Strings.PastePropertyTranslationRule;

        public Bitmap Icon => Icons.Paste;

        /// <summary>
        /// Placed at the root of the menu.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
