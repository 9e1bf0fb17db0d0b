/*
 * Abstract tree node that exposes all of its children and the visible ones, accepts a predicate to
 * filter its children, and raises TreeStructureChanged, with all of these left to derived classes.
 */
namespace Eldeza.Windows.Input.TreeViewItem;

public abstract class FilteringTreeViewItemNode
    : TreeViewItemNode, IFilteringTreeViewItemNode<FilteringTreeViewItemNode>
{
    protected FilteringTreeViewItemNode(string name)
        : base(name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
    }

    public abstract IReadOnlyList<FilteringTreeViewItemNode> Children { get; }

    public abstract IReadOnlyList<FilteringTreeViewItemNode> VisibleChildren { get; }

    public abstract void FilterChildren(Predicate<FilteringTreeViewItemNode> filterAction);

    public abstract event EventHandler<TreeStructureChangedEventArgs>? TreeStructureChanged;
}
