/*
 * Immutable record pairing a table view post-summation mask with the tree item it belongs to;
 * equality compares both values, and init setters allow with-expressions that replace either one.
 */
using Eldeza.TableView.Visualization.TreeItems;

namespace Eldeza.TableView.Visualization;

public sealed record PostSummationMaskOfTreeItem
{
    public static readonly PostSummationMaskOfTreeItem Empty = new(TableViewPostSummationMask.Empty, new EmptyTableViewTreeItem(string.Empty));

    public PostSummationMaskOfTreeItem(TableViewPostSummationMask PostSummationMask,
        ITableViewTreeItem TreeItem)
    {
        this.PostSummationMask = PostSummationMask;
        this.TreeItem = TreeItem;
    }

    public TableViewPostSummationMask PostSummationMask { get; init; }

    public ITableViewTreeItem TreeItem { get; init; }
}
