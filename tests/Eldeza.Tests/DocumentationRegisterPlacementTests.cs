/*
 * Each test starts an application on its own data folder, opens a project in it, and drives
 * documentation placements through the entry points the program uses. The first test types a
 * register command on a sheet's drawing, with the point prompt answered in advance, then polls the
 * repository for the register and the sheet's drawing for its entity. The other two build
 * documents with stamps through DocumentWithStamp, send placement commands through the project's
 * client, and check either the placed table reference or the error each refused command returns.
 * Dispose deletes the data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.Documentation;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;
using ReactorStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's documentation placements: a working drawings register typed on a sheet (Eldeza.Editor.Basic.Reactors's handler inserts it, Eldeza.Bim.CacheControllers's
/// controller caches its data, Eldeza.CadTableView draws it into the sheet's drawing) and a table view's reference placed in a stamp
/// of a document by Eldeza.CadProjectDemo.Commands's placement commands (Eldeza.Editor.Basic.Reactors's handler); and the rules those handlers refuse by.
/// </summary>
public sealed class DocumentationRegisterPlacementTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps each test's project data apart under the temp path; the "N"
    /// format gives 32 hex digits with no hyphens.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_working_drawings_register_typed_on_a_sheet_is_placed_at_the_picked_point_and_drawn_in_the_sheet_s_drawing()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var sheetId = TablePlacementCommandsTests.Sheet(project);
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Product data reaches the client after the project opens, so the test spins until a
        // product of the documentation sets category appears, failing after 20 seconds instead of
        // racing the command below.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets)), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        // The out document is the drawing the command is invoked on and the one closed at the end.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(sheetId, "Sheet1.dwg", false), out var document));
        // The pushed parameters carry the sheet's model id, which the assertion below expects back
        // as the register's documentation set id.
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddDocumentationRegisterCadCommandParameters(sheetId.ModelId));
        // The answer is queued before the command runs so its point prompt gets (4, 5, 0) without
        // interaction; those coordinates come back as the register's translation in meters.
        host.InputManager.Answer(new CadPoint3D(4, 5, 0));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_ADD_WORKING_DRAWINGS_REGISTER", host.CreateEnvironment(), document);

        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The read is polled; it yields null while the sheet cannot be read or holds no register,
        // and SingleOrDefault throws if the sheet ever holds two.
        var register = await Poll.Value(() =>
        {
            using var read = repository.ReadConnection();
            return read.TryGetProductView(sheetId, out var sheet) ? sheet.GetPredefinedFacades<IWorkingDrawingsRegister>().SingleOrDefault() : null;
        });
        // Comparing one tuple reports translation and set id together on failure: the answered
        // point (4, 5, 0) is expected as 4 m, 5 m, 0 m on the sheet's model.
        Assert.Equal((new Position3D(Meter(4), Meter(5), Meter(0)), sheetId.ModelId), (register.Transformation.Translation, register.DocumentationSetId.ModelId));
        // Drawn into the sheet's drawing: an entity of the register (its set holds no register templates, so the frame
        // saying so).
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        // Each poll first runs the work pending on the host's context executor; without that,
        // queued work on the host would not run between checks.
        await Poll.Until(() =>
        {
            host.ContextExecutor.RunPending();
            // The register counts as drawn once the sheet's attached document maps the register's
            // family id to a drawing object id.
            return documents.TryGetDocument(sheetId, out var attached) && attached.DwgViewDocumentObjectIdMap.TryGetObjectId(register.FamilyId.AsUntyped(), out _);
        });
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_table_view_s_reference_placed_in_a_document_s_stamp_by_the_placement_commands_stands_in_that_stamp()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (tableViewId, _) = TablePlacementCommandsTests.MarkedTableView(project);
        // Form5 is a stamp form the handler accepts; the third test shows a Title stamp is
        // refused.
        var (sheetId, stampId) = DocumentWithStamp(project, StampTitleBlockForm.Form5);

        // The command targets the stamp just created on the document; the result is read back
        // below on a fresh read connection.
        await SendSucceeding(Client(project), new TableReferencePlacementCommands(tableViewId).CreatePlaceInStampCommand(sheetId, stampId));

        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(sheetId, out var sheet));
        // Assert.Single checks that exactly one table reference is on the document and returns it.
        var placed = Assert.Single(sheet.GetPredefinedFacades<ITableReferenceInStamp>());
        Assert.Equal((stampId, tableViewId), (placed.StampId, placed.SourceViewId));
    }

    /// <summary>
    /// Eldeza.Editor.Basic.Reactors's place table in stamp handler: only a document's stamps take tables, a title stamp none, and a stamp one at
    /// most; the insert register handler puts a register on documentation sheets only.
    /// </summary>
    [Fact]
    public async Task Tables_go_only_in_a_document_s_non_title_stamp_holding_none_and_registers_only_on_sheets()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (tableViewId, _) = TablePlacementCommandsTests.MarkedTableView(project);
        var client = Client(project);
        var sheetId = TablePlacementCommandsTests.Sheet(project);
        // Declared outside so the id assigned inside the transaction lambda can be used after it.
        FamilyId sheetStampId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductView(sheetId, out var sheet));
            // A stamp on a plain sheet rather than a document, so placing a table in it trips the
            // only-on-document rule.
            sheetStampId = sheet.AddPredefinedFamily<IStamp>().Id;
        }, TransactionDescription.AddingProduct));
        // One document with a title stamp and one with a Form5 stamp, each in its own
        // documentation set.
        var (titledId, titleStampId) = DocumentWithStamp(project, StampTitleBlockForm.Title);
        var (documentId, stampId) = DocumentWithStamp(project, StampTitleBlockForm.Form5);
        var commands = new TableReferencePlacementCommands(tableViewId);
        // This first placement must succeed so that repeating it on the same stamp below trips the
        // one-table-per-stamp rule.
        await SendSucceeding(client, commands.CreatePlaceInStampCommand(documentId, stampId));

        Assert.Equal(ReactorStrings.TableCanBePlacedInStampOnlyOnDocument, await Errors(client, commands.CreatePlaceInStampCommand(sheetId, sheetStampId)));
        Assert.Equal(ReactorStrings.TableCannotBePlacedInTitleStamp, await Errors(client, commands.CreatePlaceInStampCommand(titledId, titleStampId)));
        Assert.Equal(ReactorStrings.StampAlreadyContainsTable, await Errors(client, commands.CreatePlaceInStampCommand(documentId, stampId)));
        // The insert command is given the table view's id as its target, which is not a
        // documentation sheet, so the handler refuses it.
        Assert.Equal(ReactorStrings.OnlyDocumentationSheetCanContainPlacedViews,
            await Errors(client, new WorkingDrawingsRegisterPlacementCommands().CreateInsertCommand(tableViewId, TransformationMatrix.Identity)));
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    /// <summary>
    /// Wraps a plain number as the unit-system Meter so expected positions compare with the
    /// register's Position3D translation.
    /// </summary>
    private static Prisarix.Common.InternationalSystemOfUnits.Meter Meter(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// A documentation set's main set document holding a stamp of the form given.
    /// </summary>
    private static (ViewId Sheet, FamilyId Stamp) DocumentWithStamp(IAsyncNestedLifetime project, StampTitleBlockForm form)
    {
        ViewId sheetId = default;
        FamilyId stampId = default;
        // Set, document and stamp are created in one transaction; if it fails, Assert.True fails
        // the test and no ids are returned.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            // The new space view is cast to IProductView to add the main set document facade,
            // which makes it a document.
            var view = (IProductView)ViewEntitiesPasteTests.NewSpaceView(set, "Document1");
            view.AddPredefinedFamilyOrThrow<IMainSetDocument>();
            var stamp = view.AddPredefinedFamily<IStamp>();
            // The stamp's title block form decides which placement rules apply: Title refuses
            // tables, Form5 takes one.
            stamp.EditableFacade().SetProperty(s => s.TitleBlockForm, form);
            (sheetId, stampId) = (view.Id, stamp.Id);
        }, TransactionDescription.AddingProduct));
        return (sheetId, stampId);
    }
}
