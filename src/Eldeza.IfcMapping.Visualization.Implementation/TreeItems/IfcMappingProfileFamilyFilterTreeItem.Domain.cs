/*
 * Supplies the IFC-mapping-specific parts of a family filter item in the profile tree. The item
 * sits under an instance filter item and exposes that item as its parent for moving. It shows no
 * location clarification text and labels its copy and paste actions with resource strings.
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
    internal sealed partial class IfcMappingProfileFamilyFilterTreeItem : TemplateConfigurationFamilyFilterItem<IfcMappingProfilePropertyFilterTreeItem>, IIfcMappingProfileFamilyFilterTreeItem, IIfcMappingProfileMovableTreeItem, ITemplateConfigurationTreeViewMovableItem, ITemplateConfigurationTreeViewItem, IFilteringTreeViewItemNode<FilteringTreeViewItemNode>, ITreeListBoxItem, INotifyPropertyChanged, IErrorProvider, IHasErrorProvider, ICheckableForErrorsTemplateConfigurationTreeViewItem, IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem, ICopyableTemplateConfigurationTreeViewItem, IIfcMappingProfilePastingTargetTreeItem
    {
        private readonly IfcMappingProfileInstanceFilterTreeItem _parent;

        /// <summary>
        /// Implemented explicitly, so this Parent is reached only through the movable-item
        /// interface, and it is typed as the instance filter that owns this family filter.
        /// </summary>
        ITemplateConfigurationTreeViewItem ITemplateConfigurationTreeViewMovableItem.Parent => _parent;

        public override string FamilyLocationClarification => string.Empty;

        public override string AbsenceFamilyLocationClarification => string.Empty;

        public string CopyingDescription => Strings.CopyFamilyFilter;

        public string PastingDescription => Strings.PasteFamilyFilter;
    }
}
