using System.Threading;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Builds the table shown by the table view from its row tree (written from its call logger).
/// </summary>
internal interface IConcurrentDataTableForTableViewBuilder
{
    DataTableBuildStructure Build(TableViewTreeStructure tableViewTreeStructure, CancellationToken cancellationToken);
}
