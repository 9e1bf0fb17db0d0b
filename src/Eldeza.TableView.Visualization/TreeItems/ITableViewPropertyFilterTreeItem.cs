namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// A property filter of a family filter of the table view profile tree.
/// </summary>
public interface ITableViewPropertyFilterTreeItem : ITableViewTreeItem;
