using System.Drawing;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    /// <summary>
    /// Represents a top-level classification folder in the Project Explorer tree view
    /// </summary>
    public sealed class TrashCanHierarchyTreeItem : ProjectExplorerFolderTreeItem {

        /// <summary>
        /// Initializes a new instance of the <see cref="TrashCanHierarchyTreeItem"/> class.
        /// </summary>
        /// <param name="categoryName">Defines the category of the item.</param>
        /// <param name="itemsComparer">Defines comparison criteria for items within the current tree view item.</param>
        /// <param name="parentTreeItemId"> A tree view item ID of the parent tree view item.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="categoryName"/> is null. <br/>
        /// <paramref name="itemsComparer"/> is null.
        /// </exception>
        public TrashCanHierarchyTreeItem(CategoryName categoryName, IComparer<CategorizedTreeItem> itemsComparer,
                                         string? parentTreeItemId = null)
            : base(categoryName, itemsComparer, parentTreeItemId) {
            Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
            Guard.ThrowIf.Argument.IsNull(itemsComparer, nameof(itemsComparer));
        }

        /// <summary>
        /// Gets the <see cref="Bitmap"/> instance representing the tree view item's icon image.
        /// </summary>
        /// <value>
        /// The <see cref="Bitmap"/> value containing the tree view item image.
        /// </value>
        public override Bitmap? Icon => Images.TrashCan;

    }
}
