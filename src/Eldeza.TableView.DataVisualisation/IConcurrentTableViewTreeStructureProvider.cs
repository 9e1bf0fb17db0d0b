using System.Threading;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Gives the row tree of a table view's content (written from its class and call logger).
/// </summary>
public interface IConcurrentTableViewTreeStructureProvider
{
    /// <summary>
    /// The tree, or NotReady while the content's profile or instances are not loaded.
    /// </summary>
    TableViewResult<TableViewTreeStructure> CalculateTreeStructure(TableViewContent tableViewContent, CancellationToken cancellationToken);
}
