/*
 * Represents a family translation rule in the IFC mapping profile tree: a child of an instance
 * translation rule that identifies a family by its facade id and holds property translation rule
 * items beneath it. It takes its IFC schema version from its parent and shows a fixed circle icon.
 * It gets its own error state from the shared validator in the same way as the class translation
 * rule item.
 */
using System.ComponentModel;
using System.Drawing;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;
using Images = Eldeza.ClientUI.CommonControls.Resources.Images;
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    internal sealed class IfcMappingProfileFamilyTranslationRuleTreeItem : TemplateConfigurationTreeViewItemBase<IfcMappingProfilePropertyTranslationRuleTreeItem>, IIfcMappingProfileFamilyTranslationRuleTreeItem, IIfcMappingProfileMovableTreeItem, ITemplateConfigurationTreeViewMovableItem, ITemplateConfigurationTreeViewItem, IFilteringTreeViewItemNode<FilteringTreeViewItemNode>, ITreeListBoxItem, INotifyPropertyChanged, IErrorProvider, IHasErrorProvider, ICheckableForErrorsTemplateConfigurationTreeViewItem, IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem, ICopyableTemplateConfigurationTreeViewItem, IIfcMappingProfilePastingTargetTreeItem
    {
        private readonly IConcurrentIfcMappingProfileTreeItemValidator _validator;
        private readonly IIfcMappingProfileInstanceTranslationRuleTreeItem _parent;

        public IfcMappingProfileFamilyTranslationRuleTreeItem(string name, IIfcMappingProfileInstanceTranslationRuleTreeItem parent, FamilyFacadeId facadeId, IConcurrentIfcMappingProfileTreeItemValidator validator)
            : base(name, parent)
        {
            // The guards run after base(name, parent), so the base constructor has already
            // received both values by the time they are checked.
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            FacadeId = facadeId;
            _validator = validator;
            _parent = parent;
        }

        public ITemplateConfigurationTreeViewItem Parent => _parent;

        public IfcVersion SchemaVersion => _parent.SchemaVersion;

        public string CopyingDescription => Strings.CopyFamilyTranslationRule;

        public string PastingDescription => Strings.PasteFamilyTranslationRule;

        public FamilyFacadeId FacadeId { get; }

        /// <summary>
        /// Read from the current display Name rather than stored separately, so a change to Name
        /// also changes FamilyName.
        /// </summary>
        public string FamilyName => Name.Text;

        public override Bitmap Icon => Images.Circle16;

        public override void CheckForOwnErrors()
        {
            // OwnError is set to the validator's error when the validator reports one and is reset
            // to null otherwise.
            OwnError = _validator.DoesTreeItemHaveErrors(this, out var error) ? error : null;
        }
    }
}
