using System.Windows;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization;

/// <summary>
/// Asks the user for the order in which a group's columns sort its rows, starting from the given one; false when the
/// user cancels.
/// </summary>
public interface ITableViewColumnsSortingOrderProvider
{
    bool TryProvide(Window ownerWindow, ConstantList<InstanceId> initialOrder, ITableViewGroupTreeItem selectedGroupTreeItem,
        out ColumnsSortingOrderOfTreeItem sortingOrderOfTreeItem);
}
