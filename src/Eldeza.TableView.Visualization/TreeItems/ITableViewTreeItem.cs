using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.TableView.Visualization.TreeItems;

/// <summary>
/// An item of the table view profile tree.
/// </summary>
public interface ITableViewTreeItem : ITemplateConfigurationTreeViewItem;
