/*
 * Top node of an IFC mapping profile tree, with no parent and version items as its children. It
 * carries the profile's product id and an editable profile name. Setting the name raises
 * ProfileName and also replaces the displayed node Name with plain formatted text of the new name.
 */
using Eldeza.ClientUI.CommonControls.Resources;
using Eldeza.IfcMapping.Visualization.Resources;
using Strings = Eldeza.IfcMapping.Visualization.Resources.Strings;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.WPF.Controls;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    internal sealed class IfcMappingProfileRootTreeItem :
        TemplateConfigurationTreeViewItemBase<IfcMappingProfileVersionTreeItem>,
        IIfcMappingProfileRootTreeItem
    {
        /// <summary>
        /// Kept apart from the displayed Name, which holds formatted text built from this value.
        /// </summary>
        private string _profileName;

        public IfcMappingProfileRootTreeItem(ProductId profileId, string name) :
            base(name, parent: null)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            _profileName = name;
            // The id is fixed for the item's lifetime.
            Id = profileId;
        }

        public ProductId Id { get; }

        [NameFromResourceInPropertyPage(nameof(Strings.IfcMappingProfileName), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.Name), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.IfcMappingProfileNameDescription), typeof(Strings))]
        public string ProfileName
        {
            get => _profileName;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _profileName = value;
                OnPropertyChanged(nameof(ProfileName));
                // Updates the tree label after the notification, so the label always mirrors the
                // edited profile name.
                Name = new FormattedText(_profileName);
            }
        }
    }
}
