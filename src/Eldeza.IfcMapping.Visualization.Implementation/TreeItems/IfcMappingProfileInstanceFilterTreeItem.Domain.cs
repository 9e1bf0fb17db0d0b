/*
 * Supplies the IFC-mapping-specific parts of an instance filter item: its parent for moving, an
 * empty filter name clarification, resource strings for copy and paste, and a typed view of the
 * base Id.
 */
using System.ComponentModel;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    internal sealed partial class IfcMappingProfileInstanceFilterTreeItem : TemplateConfigurationInstanceFilterItem<IfcMappingProfileFamilyFilterTreeItem>, IIfcMappingProfileInstanceFilterTreeItem, IIfcMappingProfileMovableTreeItem, ITemplateConfigurationTreeViewMovableItem, ITemplateConfigurationTreeViewItem, IFilteringTreeViewItemNode<FilteringTreeViewItemNode>, ITreeListBoxItem, INotifyPropertyChanged, IErrorProvider, IHasErrorProvider, ICheckableForErrorsTemplateConfigurationTreeViewItem, IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem, ICopyableTemplateConfigurationTreeViewItem, IIfcMappingProfilePastingTargetTreeItem
    {
        /// <summary>
        /// Typed only as a general profile tree item, so the owner is not tied to one specific item
        /// type.
        /// </summary>
        private readonly IIfcMappingProfileTreeItem _parent;

        ITemplateConfigurationTreeViewItem ITemplateConfigurationTreeViewMovableItem.Parent => _parent;

        public override string FilterNameClarification => string.Empty;

        public string CopyingDescription => Strings.CopyInstanceFilter;

        public string PastingDescription => Strings.PasteInstanceFilter;

        /// <summary>
        /// Wraps the base Id value in an IfcMappingInstanceFilterId when one is present. It returns
        /// null when there is no value, so an item without an id has no typed id.
        /// </summary>
        internal IfcMappingInstanceFilterId? GetTypedId()
        {
            if (Id.HasValue)
            {
                return new IfcMappingInstanceFilterId(Id.Value);
            }

            return null;
        }
    }
}
