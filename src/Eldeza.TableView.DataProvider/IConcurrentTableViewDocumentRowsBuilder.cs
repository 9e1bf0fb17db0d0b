using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Раскладывает дерево табличного вида в строки документа.
/// </summary>
public interface IConcurrentTableViewDocumentRowsBuilder
{
    TableViewDocumentRows Build(TableViewTreeStructure tableViewTreeStructure, CancellationToken cancellationToken);
}
