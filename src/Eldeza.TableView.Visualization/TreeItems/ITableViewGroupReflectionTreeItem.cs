namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// The output data item of a group, the owner of the column reflections.
/// </summary>
public interface ITableViewGroupReflectionTreeItem : ITableViewTreeItem;
