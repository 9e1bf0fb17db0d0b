using System.Windows;
using Eldeza.TableView.Visualization.TreeItems;

namespace Eldeza.TableView.Visualization;

/// <summary>
/// Asks the user for a column reflection's mask, starting from the given one; false when the user
/// cancels.
/// </summary>
public interface ITableViewReflectionMaskProvider
{
    bool TryProvide(Window ownerWindow, TableViewReflectionMask initialMask, ITableViewTreeItem selectedTreeItem, out ReflectionMaskOfTreeItem maskOfTreeItem);
}
