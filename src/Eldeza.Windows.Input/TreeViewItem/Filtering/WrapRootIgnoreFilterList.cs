namespace Eldeza.Windows.Input.TreeViewItem.Filtering;

/// <summary>
/// A tree's single root as a filtered list: the filter is applied to the root, but the root stays
/// shown whatever it answers.
/// </summary>
internal sealed class WrapRootIgnoreFilterList<T> : IFilteredList<T>
{
    private readonly T _root;

    public WrapRootIgnoreFilterList(T root)
    {
        Guard.ThrowIf.Argument.IsNull(root);

        _root = root;
        NotFilteredListView = new[] { root };
    }

    public IReadOnlyList<T> NotFilteredListView { get; }

    public Predicate<T> Filter
    {
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);

            _ = value(_root);
        }
    }
}
