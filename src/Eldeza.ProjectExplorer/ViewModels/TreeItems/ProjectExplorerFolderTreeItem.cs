using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    /// <summary>
    /// Represents a folder in the Project Explorer tree view
    /// </summary>
    public abstract class ProjectExplorerFolderTreeItem : CategorizedTreeItem, IProjectExplorerTreeItem {

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectExplorerFolderTreeItem"/> class.
        /// </summary>
        /// <param name="categoryName">Defines the category of the item.</param>
        /// <param name="itemsComparer">Defines comparison criteria for items within the current tree view item.</param>
        /// <param name="parentTreeItemId"> A tree view item ID of the parent tree view item.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="categoryName"/> is null. <br/>
        /// <paramref name="itemsComparer"/> is null.
        /// </exception>
        protected ProjectExplorerFolderTreeItem(CategoryName categoryName, IComparer<CategorizedTreeItem> itemsComparer,
                                                string? parentTreeItemId = null)
            : base(categoryName.Name, categoryName, itemsComparer) {
            Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
            Guard.ThrowIf.Argument.IsNull(itemsComparer, nameof(itemsComparer));
            // Ids are length-prefixed and chained from the parent, so names containing the
            // separator cannot collide: "Root" under nothing gives "4:Root", and "Test" under it
            // gives "4:Root4:Test".
            TreeItemId = BuildTreeItemId(parentTreeItemId, categoryName.Name);
        }

        /// <summary>
        /// Gets the unique identifier of a tree view item.
        /// </summary>
        /// <value>A <see langword="string"/> value representing the tree view item identifier.</value>
        /// <example>
        /// Examples of the valid tree view item ID: <br/>
        /// "4:Root" <br/>
        /// "4:Root4:Test" <br/>
        /// "8:Root4:Test"
        /// </example>
        public override string TreeItemId { get; }

        /// <summary>
        /// Returns a value indicating whether the tree view item is a folder.
        /// </summary>
        /// <value><see langword="true"/> if the tree view item is folder; otherwise, <see langword="false"/>.</value>
        public override bool IsFolder => true;

        /// <summary>
        /// Folders never show the highlighted state.
        /// </summary>
        public override bool IsHighlighted => false;

        [Localizable(false)]
        private static string BuildTreeItemId(string? parentTreeItemId, string categoryName) {
            var itemId = $"{categoryName.Length}:{categoryName}";
            return parentTreeItemId is null ? itemId : parentTreeItemId + itemId;
        }

    }
}
