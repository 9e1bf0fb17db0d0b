using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators;

/// <summary>
/// One rule that a column of the table view profile tree must keep.
/// </summary>
internal interface ITableViewColumnErrorProvider : ITemplateConfigurationTreeItemErrorProvider<TableViewColumnTreeItem>;
