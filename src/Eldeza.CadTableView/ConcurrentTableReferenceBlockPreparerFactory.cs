/*
 * Holds the project-scoped content provider, document rows provider and structure composer, and
 * builds a table-reference block preparer from them on each Create call. The filler factory is
 * called again for every preparer, so each preparer is given its own filler request rather than
 * one kept here.
 */
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.DataVisualisation;
using Eldeza.TableView.Render;
using Prisarix.Guard;

namespace Eldeza.CadTableView;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableReferenceBlockPreparerFactory : IConcurrentTableReferenceBlockPreparerFactory
{
    private readonly IConcurrentTableViewContentProvider _tableViewContentProvider;
    private readonly IConcurrentTableViewDocumentRowsProvider _documentRowsProvider;
    private readonly IConcurrentTableRenderStructureComposer _tableComposer;
    private readonly IConcurrentPlacedTablePagesFillerFactory _fillerFactory;

    public ConcurrentTableReferenceBlockPreparerFactory(
        IConcurrentTableViewContentProvider tableViewContentProvider,
        IConcurrentTableViewDocumentRowsProvider documentRowsProvider,
        IConcurrentTableRenderStructureComposer tableComposer,
        IConcurrentPlacedTablePagesFillerFactory fillerFactory)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewContentProvider);
        Guard.ThrowIf.Argument.IsNull(documentRowsProvider);
        Guard.ThrowIf.Argument.IsNull(tableComposer);
        Guard.ThrowIf.Argument.IsNull(fillerFactory);

        _tableViewContentProvider = tableViewContentProvider;
        _documentRowsProvider = documentRowsProvider;
        _tableComposer = tableComposer;
        _fillerFactory = fillerFactory;
    }

    /// <summary>
    /// The three services are shared by every preparer this instance creates; only the filler is
    /// requested per preparer.
    /// </summary>
    public ITableBlockPreparer<ViewId> Create()
    {
        return new TableReferenceBlockPreparer(
            _tableViewContentProvider, _documentRowsProvider, _tableComposer, _fillerFactory.Create());
    }
}
