namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// A group item of the table view profile tree, the owner of a columns sorting order.
/// </summary>
public interface ITableViewGroupTreeItem : ITableViewTreeItem;
