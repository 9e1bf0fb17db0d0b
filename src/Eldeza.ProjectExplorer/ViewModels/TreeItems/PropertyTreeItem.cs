/*
 * Shows one property description as a tree node that cannot expand. It pairs the property data
 * with the id of the family that owns it, and PropertyTreeItemEqualityComparer compares items by
 * exactly that pair.
 */
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    public sealed class PropertyTreeItem : FilteringTreeListBoxItem<FilteringTreeViewItemNode> {

        #region [ Constructors ]

        public PropertyTreeItem(IPropertyDescriptionData propertyData, FamilyId ownerFamilyId) : base(propertyData.DisplayName) {
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            PropertyData = propertyData;
            OwnerFamilyId = ownerFamilyId;
        }

        #endregion

        #region [ Properties ]

        public IPropertyDescriptionData PropertyData { get; }

        public FamilyId OwnerFamilyId { get; }

        /// <summary>
        /// Marks the node as having nothing to expand.
        /// </summary>
        protected override bool IsExpandable => false;

        #endregion

    }
}
