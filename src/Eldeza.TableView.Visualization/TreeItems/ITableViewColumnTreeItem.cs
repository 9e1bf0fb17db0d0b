namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// A column of the table view profile's table shape.
/// </summary>
public interface ITableViewColumnTreeItem : ITableViewTreeItem;
