namespace Eldeza.Windows.Input.TreeViewItem
{
    /// <summary>
    /// A tree node whose children of type <typeparamref name="T"/> a filter shows or hides.
    /// </summary>
    public interface IFilteringTreeViewItemNode<T> : ITreeListBoxItem
    {
        IReadOnlyList<T> Children { get; }
    }
}
