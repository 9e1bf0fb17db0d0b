namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// A group of the table view profile tree that is considered when the rows are grouped (a root
/// group or a subgroup).
/// </summary>
public interface ITableViewConsiderableGroupTreeItem : ITableViewGroupTreeItem;
