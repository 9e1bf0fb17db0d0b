namespace Eldeza.Windows.Input.TreeViewItem
{
    /// <summary>
    /// Filters a tree by the text a user types.
    /// </summary>
    public interface IFilterProvider
    {
        string Filter { get; set; }

        /// <summary>
        /// Filters the whole tree again.
        /// </summary>
        void InvokeFilter();

        /// <summary>
        /// Filters again the nodes that changed.
        /// </summary>
        void InvokeFilterIncrementally(IReadOnlyCollection<FilteringTreeViewItemNode> changedNodes);
    }
}
