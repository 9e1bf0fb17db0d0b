namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// A family filter of an instance filter of the table view profile tree.
/// </summary>
public interface ITableViewFamilyFilterItem : ITableViewTreeItem;
