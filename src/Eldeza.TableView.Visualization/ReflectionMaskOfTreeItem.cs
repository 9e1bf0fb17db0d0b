/*
 * Pairs a table view reflection mask with its tree item; Empty combines both empty values.
 */
using Eldeza.TableView.Visualization.TreeItems;

namespace Eldeza.TableView.Visualization;

public sealed record ReflectionMaskOfTreeItem(TableViewReflectionMask Mask, ITableViewTreeItem TreeItem)
{
    public static readonly ReflectionMaskOfTreeItem Empty = new(TableViewReflectionMask.Empty, new EmptyTableViewTreeItem(string.Empty));
}
