/*
 * Pairs an ordered list of column instance ids with the group tree item they sort, in an immutable
 * record whose generated equality compares both values.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization;

public sealed record ColumnsSortingOrderOfTreeItem
{
    /// <summary>
    /// Shared default with no sorting columns and an empty tree item.
    /// </summary>
    public static readonly ColumnsSortingOrderOfTreeItem Empty = new(ConstantList<InstanceId>.Empty, new EmptyTableViewTreeItem(string.Empty));

    public ColumnsSortingOrderOfTreeItem(ConstantList<InstanceId> ColumnsSortingOrder,
        ITableViewGroupTreeItem TreeItem)
    {
        this.ColumnsSortingOrder = ColumnsSortingOrder;
        this.TreeItem = TreeItem;
    }

    public ConstantList<InstanceId> ColumnsSortingOrder { get; init; }

    public ITableViewGroupTreeItem TreeItem { get; init; }
}
