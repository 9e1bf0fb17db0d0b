using System.Threading;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.TableView.DataProvider;

namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// Gives a table view's document rows: the rows Eldeza.TableView.DataProvider's builder lays out of the tree the project's
/// tree structure provider calculates (written from its call logger and interface; in no file).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewDocumentRowsProvider : IConcurrentTableViewDocumentRowsProvider
{
    private readonly IConcurrentTableViewTreeStructureProvider _treeStructureProvider;
    private readonly IConcurrentTableViewDocumentRowsBuilder _documentRowsBuilder;

    public ConcurrentTableViewDocumentRowsProvider(
        IConcurrentTableViewTreeStructureProvider treeStructureProvider,
        IConcurrentTableViewDocumentRowsBuilder documentRowsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(treeStructureProvider);
        Guard.ThrowIf.Argument.IsNull(documentRowsBuilder);

        _treeStructureProvider = treeStructureProvider;
        _documentRowsBuilder = documentRowsBuilder;
    }

    /// <inheritdoc />
    public TableViewResult<TableViewDocumentRows> GetDocumentRows(TableViewContent tableViewContent, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewContent);

        var tree = _treeStructureProvider.CalculateTreeStructure(tableViewContent, cancellationToken);
        return tree.TryGetValue(out var structure)
            ? TableViewResult<TableViewDocumentRows>.Available(_documentRowsBuilder.Build(structure, cancellationToken))
            : TableViewResult<TableViewDocumentRows>.Unavailable(tree.Status);
    }
}
