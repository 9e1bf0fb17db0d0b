using System.ComponentModel;
using System.Drawing;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    /// <summary>
    /// Represents a top-level classification folder in the Project Explorer tree view
    /// </summary>
    public sealed class ProjectExplorerHierarchyTreeItem : ProjectExplorerFolderTreeItem {
        /// <summary>
        /// Only items created without a parent id get the category-specific icons.
        /// </summary>
        private readonly bool _isTopLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectExplorerHierarchyTreeItem"/> class.
        /// </summary>
        /// <param name="categoryName">Defines the category of the item.</param>
        /// <param name="itemsComparer">Defines comparison criteria for items within the current tree view item.</param>
        /// <param name="parentTreeItemId"> A tree view item ID of the parent tree view item.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="categoryName"/> is null. <br/>
        /// <paramref name="itemsComparer"/> is null.
        /// </exception>
        public ProjectExplorerHierarchyTreeItem(CategoryName categoryName, IComparer<CategorizedTreeItem> itemsComparer,
                                                string? parentTreeItemId = null)
            : base(categoryName, itemsComparer, parentTreeItemId) {
            Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
            Guard.ThrowIf.Argument.IsNull(itemsComparer, nameof(itemsComparer));

            // A folder built without a parent id counts as top level even if it is later placed
            // under another item.
            _isTopLevel = parentTreeItemId is null;
            // The default folder icon depends on IsExpanded, so expanding or collapsing must
            // refresh Icon.
            IsExpandedChanged += (_, _) => OnPropertyChanged(nameof(Icon));
        }

        /// <summary>
        /// Gets the <see cref="Bitmap"/> instance representing the tree view item's icon image.
        /// </summary>
        /// <value>
        /// The <see cref="Bitmap"/> value containing the tree view item image.
        /// </value>
        public override Bitmap? Icon {
            get {
                if (!_isTopLevel) return GetDefaultFolderIcon();
                return GetTopLevelFolderIcon();
            }
        }

        /// <summary>
        /// Built-in top-level categories get their own fixed icons; any other top-level category
        /// uses the open or closed folder icon.
        /// </summary>
        private Bitmap GetTopLevelFolderIcon() {
            if (Category.Equals(BuiltInCategories.Constructions))
                return Images.ConstructionsFolder;

            if (Category.Equals(BuiltInCategories.Components))
                return Images.ComponentsFolder;

            if (Category.Equals(BuiltInCategories.Template))
                return Images.TemplatesFolder;

            if (Category.Equals(BuiltInCategories.DocumentationSets))
                return Images.DocumentationSetsFolder;

            return GetDefaultFolderIcon();
        }

        private Bitmap GetDefaultFolderIcon()
            => IsExpanded ? Images.Open : Images.Project;

    }
}
