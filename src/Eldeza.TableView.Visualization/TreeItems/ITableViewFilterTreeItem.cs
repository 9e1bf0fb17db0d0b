namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// An instance filter of a group of the table view profile tree.
/// </summary>
public interface ITableViewFilterTreeItem : ITableViewTreeItem;
