namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// The table shape item of the table view profile tree, the owner of the columns.
/// </summary>
public interface ITableViewShapeTreeItem : ITableViewTreeItem;
