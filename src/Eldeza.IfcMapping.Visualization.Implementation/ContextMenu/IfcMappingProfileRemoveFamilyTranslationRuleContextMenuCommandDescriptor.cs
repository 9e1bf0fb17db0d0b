/*
 * Describes the remove-family-translation-rule menu entry for profile tree items with a constant
 * Id, a label from the resource strings and the cross icon. It is one of several public remove
 * descriptors that differ only in their Id and label.
 */
using Eldeza.ContextMenu;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Icons = Eldeza.ClientUI.CommonControls.Resources.Images;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    public sealed class IfcMappingProfileRemoveFamilyTranslationRuleContextMenuCommandDescriptor 
        : IContextMenuCommandDescriptor<IIfcMappingProfileTreeItem>
    {
        /// <summary>
        /// The command's Id.
        /// </summary>
        public string Id => "IfcMappingProfileRemoveFamilyTranslationRuleContextMenuCommand";

        /// <summary>
        /// The resource lookup runs on every access and is not cached when the descriptor is
        /// created.
        /// </summary>
        public string Name => Strings.RemoveFamilyTranslationRule;

        public Bitmap Icon => Icons.Cross16;

        /// <summary>
        /// Placed at the menu root.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
