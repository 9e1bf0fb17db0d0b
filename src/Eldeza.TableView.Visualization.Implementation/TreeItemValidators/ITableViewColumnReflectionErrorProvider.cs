using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators;

/// <summary>
/// One rule that a column reflection of the table view profile tree must keep.
/// </summary>
internal interface ITableViewColumnReflectionErrorProvider : ITemplateConfigurationTreeItemErrorProvider<TableViewColumnReflectionTreeItem>;
