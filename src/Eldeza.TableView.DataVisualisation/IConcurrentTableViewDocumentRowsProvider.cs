using System.Threading;
using Eldeza.TableView;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Gives the document rows of a table view's content.
/// </summary>
public interface IConcurrentTableViewDocumentRowsProvider
{
    /// <summary>
    /// The document rows of the content, or why none are available.
    /// </summary>
    TableViewResult<TableViewDocumentRows> GetDocumentRows(TableViewContent tableViewContent, CancellationToken cancellationToken);
}
