namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// The table structure item of the table view profile tree, the owner of the groups.
/// </summary>
public interface ITableViewStructureTreeItem : ITableViewTreeItem;
