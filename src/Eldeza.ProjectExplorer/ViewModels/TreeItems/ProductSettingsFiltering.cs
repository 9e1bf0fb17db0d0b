using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    /// <summary>
    /// Filters a settings tree so that roots and family categories survive only when something
    /// below them matches.
    /// </summary>
    public sealed class ProductSettingsFiltering : FilteringTreeProvider<FilteringTreeViewItemNode> {

        /// <summary>
        /// Performs a custom filtering for the specified root node.
        /// </summary>
        /// <param name="root">The node to filter.</param>
        /// <returns>
        /// A value indication whether the node and it's descendants should be removed from
        /// the tree or not.
        /// </returns>
        protected override PreFiltrationResult FilterRootInternal(FilteringTreeViewItemNode root) {
            Guard.ThrowIf.Argument.IsNull(root, nameof(root));
            // A root is kept only while it still represents at least one child item; with none it
            // is removed with its whole subtree.
            return FilterRootsAction(root, node => node.RepresentedChildrenItems.Count > 0);
        }

        /// <summary>
        /// Performs a custom filtering for the specified node.
        /// </summary>
        /// <param name="node">The node to filter.</param>
        /// <param name="hasFilteredChild">A delegate to evaluate one if the node has suitable child or not.</param>
        /// <returns>
        /// A value indication whether the node and it's descendants should be removed from
        /// the tree or not.
        /// </returns>
        protected override PreFiltrationResult FilterNodeInternal(FilteringTreeViewItemNode node, Predicate<FilteringTreeViewItemNode> hasFilteredChild) {
            Guard.ThrowIf.Argument.IsNull(hasFilteredChild, nameof(hasFilteredChild));
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            // Family category nodes are removed when no child passes the filter, instead of using
            // the default filter.
            if (node is FamilyCategoryTreeItem) return FilterRootsAction(node, hasFilteredChild);
            return DefaultFilter(node, hasFilteredChild);
        }

        /// <summary>
        /// Performs a base scenario of filtration for <see cref="ProductSettingsFiltering"/>.
        /// </summary>
        /// <param name="item">The item to filter.</param>
        /// <param name="hasFilteredChild">A delegate to evaluate one if the node has suitable child or not.</param>
        /// <returns>
        /// A value indication whether the node and it's descendants should be removed from
        /// the tree or not.
        /// </returns>
        private static PreFiltrationResult FilterRootsAction(FilteringTreeViewItemNode item, Predicate<FilteringTreeViewItemNode> hasFilteredChild) {
            // Keeping a node also lets its children be filtered one by one.
            if (!hasFilteredChild(item)) return PreFiltrationResult.Hidden;
            return PreFiltrationResult.Visible;
        }
    }
}
