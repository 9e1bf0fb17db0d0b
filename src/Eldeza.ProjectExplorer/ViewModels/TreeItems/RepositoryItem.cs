using System.Diagnostics.CodeAnalysis;

using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Extensions;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    /// <summary>
    /// Represents a project in the Project Explorer as a node.
    /// </summary>
    public sealed class RepositoryItem : FilteringSortedTreeListBoxItem<CategorizedTreeItem>, ITooltipProvider, IProjectExplorerTreeItem {

        #region [ Constructors ]

        /// <summary>
        /// The full project path is passed to the base, and the displayed name is then replaced by
        /// the file name without extension.
        /// </summary>
        public RepositoryItem(IProjectConfiguration projectConfiguration, IComparer<CategorizedTreeItem> itemsComparer)
            : base(projectConfiguration.ProjectLocation.FullPath, null, itemsComparer) {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(itemsComparer, nameof(itemsComparer));
            Name = new FormattedText(Path.GetFileNameWithoutExtension(projectConfiguration.ProjectLocation.FullPath));
        }

        #endregion

        public override bool IsHighlighted => false;

        /// <summary>
        /// Gets a enumerable collection containing all of the <see cref="ProductItem"/>
        /// currently beloning to the tree view control.
        /// </summary>
        /// <value>A enumerable collection of <see cref="ProductItem"/> instances.</value>
        public IEnumerable<ProductItem> GetModelItems() {
            foreach (var modelItem in EnumerateNestedItems()) {
                if (modelItem is ProductItem item) yield return item;
            }
        }

        /// <summary>
        /// Trys to retrieve a documentation project item for specifield project id within this repository item
        /// </summary>
        /// <param name="projectId">Project identifier</param>
        /// <param name="projectItem">Documentation project item if found otherwise null</param>
        /// <returns>A value indicating whether the documentation project item was found within this repository item or not.</returns>
        public bool TryGetDocumentationProjectItem(ProductId projectId,
                                                   [NotNullWhen(true)] out DocumentationProjectItem? projectItem) {
            // Returns the first matching item in breadth-first order, so a shallower duplicate
            // wins.
            foreach (var item in EnumerateNestedItems()) {
                if (item is not DocumentationProjectItem { Id: var itemProjectId } projItem) continue;
                if (projectId != itemProjectId) continue;

                projectItem = projItem;
                return true;
            }

            projectItem = null;
            return false;
        }

        #region [ Private methods ]

        /// <summary>
        /// Yields every descendant, but only folders and documentation project items are searched
        /// further, so product and view children are never visited.
        /// </summary>
        private IEnumerable<CategorizedTreeItem> EnumerateNestedItems() {
            var categorizedTreeItems = new Queue<CategorizedTreeItem>(Items);
            while (!categorizedTreeItems.IsEmpty()) {
                var item = categorizedTreeItems.Dequeue();
                foreach (var treeItem in item.Items) {
                    if (treeItem.IsFolder || treeItem is DocumentationProjectItem) categorizedTreeItems.Enqueue(treeItem);
                    yield return treeItem;
                }
            }
        }

        #endregion

    }
}
