/*
 * Checks that preparing a block for a table reference whose source view is gone gives an
 * unavailable block and adds nothing to the drawing. It starts an application and project in a
 * temporary folder and opens a drawing there. A preparer is built from two local stubs plus the
 * project's composer and pages filler. The content stub reports the view as removed by its source
 * model, and the rows stub throws if it is called. The test therefore also proves that rows are
 * never requested. Dispose deletes the folder.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadTableView;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Eldeza.TableView.DataVisualisation;
using Eldeza.TableView.Render;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadTableView's table reference block preparer (what a view document draws a table reference with), on the project's composer
/// and pages filler: a reference whose source table view is gone is drawn as unavailable, and no block is added.
/// </summary>
public sealed class TableReferenceBlockPreparerTests : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance, so runs never share data; Dispose removes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_reference_to_a_view_removed_by_its_source_model_is_unavailable_and_adds_no_block()
    {
        // Using declarations dispose in reverse order, so the project is disposed asynchronously
        // before the application.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var document = application.Host.DocManager.Open(Path.Combine(_dataFolder, "drawing.dwg"));
        // Two factory steps: the project yields an environment factory, which then wraps the
        // host's new environment.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment());
        var controller = new CadController(environment, new DrawingConverters(document.Database));
        // GoneContent decides the outcome; NoRows turns any row request into an
        // InvalidOperationException that fails the test.
        var preparer = new TableReferenceBlockPreparer(new GoneContent(), new NoRows(), new Factory<IConcurrentTableRenderStructureComposer>().Create(project),
            new Factory<IConcurrentPlacedTablePagesFillerFactory>().Create(project).Create());
        // Random ids that exist in no model, so nothing can be found for them.
        var tableId = new FamilyId(NewId());

        var block = preparer.PrepareBlock(controller, tableId, new ViewId(NewId()), Paging());

        // RemovedBySourceModel from the content provider must surface here as SourceViewNotFound.
        Assert.True(block.Block.TryGetUnavailableReason(out var reason));
        Assert.Equal(PlacedTableUnavailableReason.SourceViewNotFound, reason);
        Assert.Equal(0, block.Pages.Count);
        // No mirror block table record may exist for the table id after the call.
        Assert.True(TableMirrorBlockTableRecords.Find(controller, tableId).IsNull);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// The sizes only need to be valid distances, since the test expects no pages at all.
    /// </summary>
    private static TablePaging Paging() =>
        TablePaging.Flow(new PlacedTablePagination(Millimeters(25), Millimeters(25), TablePagesFlow.Vertical, Millimeters(5)));

    private static Distance Millimeters(double value) => Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    /// <summary>
    /// A source table view its source model removed.
    /// </summary>
    private sealed class GoneContent : IConcurrentTableViewContentProvider
    {
        /// <summary>
        /// Every view id gets the same unavailable answer, whatever it is.
        /// </summary>
        public TableViewResult<TableViewContent> GetContent(ViewId viewId) =>
            TableViewResult<TableViewContent>.Unavailable(TableViewStatus.RemovedBySourceModel);
    }

    /// <summary>
    /// Rows a view with no content must never be asked for.
    /// </summary>
    private sealed class NoRows : IConcurrentTableViewDocumentRowsProvider
    {
        public TableViewResult<TableViewDocumentRows> GetDocumentRows(TableViewContent tableViewContent, CancellationToken cancellationToken) =>
            throw new InvalidOperationException("rows asked for a view with no content");
    }
}
