/*
 * Shows one family property as a node with an italic name, and keeps a reference back to the
 * FamilyTreeItem that created it.
 */
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    public sealed class PropertyDescriptionTreeItem : FilteringTreeListBoxItem<FilteringTreeViewItemNode> {

        #region [ Constructor ]

        public PropertyDescriptionTreeItem(FamilyTreeItem parentFamilyTreeItem, IPropertyData propertyData)
            : base(propertyData.Name) {
            Guard.ThrowIf.Argument.IsNull(parentFamilyTreeItem, nameof(parentFamilyTreeItem));
            Guard.ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));
            ParentFamilyTreeItem = parentFamilyTreeItem;
            // The base gets the plain name, which is then replaced by an italic formatted text of
            // the same string.
            Name = FormattedText.CreateItalic(propertyData.Name);
        }

        #endregion

        #region [ Properties ]

        public FamilyTreeItem ParentFamilyTreeItem { get; }

        #endregion
    }
}
