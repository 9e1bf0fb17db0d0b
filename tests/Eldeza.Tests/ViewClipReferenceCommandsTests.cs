/*
 * Tests for view clip references on documentation sheets, run against a started application and an
 * opened project. Each test first creates a room with a plan view and a documentation set with a
 * sheet in one transaction. It then inserts a clip either by typing the command with scripted
 * prompt answers, or by sending the insert command through the repository commands client. Results
 * arrive asynchronously, so the tests poll: SpinWait.SpinUntil on repository reads, or loops that
 * sleep 50 ms and run the host's pending context work on each pass. The Entities helper counts a
 * drawing's model-space objects, and ClipViewportTargets reads the clip viewports from the source
 * view's scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadProjectDemo.Commands.ViewReferences;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Database;
using Eldeza.ViewDocuments;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ReactorsStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// View clip references: Eldeza.CadProjectDemo.Commands's clip command typed on an open sheet, Eldeza.Editor.Basic.Reactors's insert handler storing a clip of a room's plan on a
/// documentation sheet under the source's name, with its contour kept relative to its placement, and refusing a target
/// that is no documentation sheet; a clip on an open sheet drawn as its source's block, which follows the source's
/// content, its viewport handed to the source's scene.
/// </summary>
public sealed class ViewClipReferenceCommandsTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temp folder, which Dispose deletes when it exists.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Eldeza.CadProjectDemo.Commands's clip command typed on the host's command table in the sheet's drawing (a sheet placed in its documentation
    /// set, so that its data is built and Eldeza.CadCommands.Implementation's provider gives its parameters): the source picked in the explorer, the
    /// insertion point and the contour answered at the jig's prompts.
    /// </summary>
    [Fact]
    public async Task A_clip_typed_on_an_open_sheet_is_stored_on_the_sheet_with_its_source_s_name_and_its_contour()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The room id is not needed here; only the plan and the positioned sheet are used.
        var (_, sourceViewId, sheetViewId) = RoomAndPositionedSheet(project);
        var parameters = CadProjectDemoInsertCommandTests.OpenView(application, project, sheetViewId);
        // The plan view is pushed as the command's parameters, so the command takes it as the
        // source that was picked.
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddViewClipReferenceCadCommandParameters(sourceViewId));
        var input = application.Host.InputManager;
        // The answers are queued before the command is typed and used in order. (100, 50) is the
        // insertion point. (100, 50), (110, 50) and (110, 60) are the contour, and the empty
        // string ends it. Minus the insertion point, this gives the stored contour (0, 0), (10,
        // 0), (10, 10).
        foreach (var answer in new object[] { new CadPoint3D(100, 50, 0), new CadPoint3D(100, 50, 0), new CadPoint3D(110, 50, 0), new CadPoint3D(110, 60, 0), "" })
        {
            input.Answer(answer);
        }

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ADD_VIEW_CLIP_REFERENCE", parameters.Document);

        var repository = new Factory<IConcurrentRepository>().Create(project);
        (ViewId Source, string Name, (double X, double Y)[] Contour, (double X, double Y) Inserted)? clip = null;
        // Polls for up to 20 s. On timeout, the input transcript is the failure message, which
        // shows which prompt did not get the answer expected.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection();
            // SingleOrDefault also fails the test if more than one clip was stored on the sheet.
            var stored = read.TryGetProductView(sheetViewId, out var view) ? view.GetPredefinedFacades<IViewClipReference>().SingleOrDefault() : null;
            if (stored is null)
            {
                return false;
            }

            // Transforming the first base point by the stored placement recovers the insertion
            // point, (0, 0) → (100, 50).
            var inserted = stored.Transformation.Transform(stored.BaseContour[0]);
            clip = (stored.SourceViewId, stored.Name, stored.BaseContour.Select(p => (p.X.Value, p.Y.Value)).ToArray(), (inserted.X.Value, inserted.Y.Value));
            return true;
        }, TimeSpan.FromSeconds(20)), string.Join("\n", input.Transcript));
        // The name joins the source's product name and view name: "Room" and "Plan" give
        // "Room/Plan".
        Assert.Equal((sourceViewId, "Room/Plan"), (clip!.Value.Source, clip.Value.Name));
        Assert.Equal([(0d, 0d), (10d, 0d), (10d, 10d)], clip.Value.Contour);
        Assert.Equal((100d, 50d), clip.Value.Inserted);
        // Closing the drawing must succeed; the project is then disposed with no document still
        // open.
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task A_clip_is_refused_on_a_view_that_is_no_documentation_sheet_and_nothing_is_added()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The plan view is passed as both source and target, so the target is not a documentation
        // sheet.
        var (sourceViewId, _) = RoomAndSheet(project);
        var contour = ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10));

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new InsertViewClipReferenceCommand(sourceViewId, sourceViewId, TransformationMatrix.Identity, contour,
                Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), TransformationMatrix.Identity)).WaitAsync(TimeSpan.FromSeconds(30));

        string? error = null;
        // The call returns false and hands the error text to the callback, which keeps it for the
        // next assertion.
        Assert.False(result.TryGetAndHandleCommandOutput(e => error = e, out EmptyOutput _));
        Assert.Equal(ReactorsStrings.OnlyDocumentationSheetCanContainPlacedViews, error);
        // A fresh read shows that the refused command left no clip on the view.
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(sourceViewId, out var view));
        Assert.Empty(view.GetPredefinedFacades<IViewClipReference>());
    }

    /// <summary>
    /// The sheet's opened drawing draws the clip as its source view's block; a view update of the sheet's drawing reaches
    /// the source view's scene as the clip's viewport (Eldeza.CadViewDocuments's notifier and propagator), and a product added to the source
    /// view is added to the block the clip draws.
    /// </summary>
    [Fact]
    public async Task A_clip_on_an_open_sheet_draws_its_source_s_block_which_follows_the_source_s_content_and_the_sheet_s_viewport()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (roomId, sourceViewId, sheetViewId) = RoomAndPositionedSheet(project);
        // The sheet's view data is built asynchronously, so the test waits for its cache entry
        // before opening the drawing.
        var sheetEntry = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewData>>().Create(project).GetOrAddDataCacheEntry(sheetViewId.AsUntyped());
        Assert.True(SpinWait.SpinUntil(() => sheetEntry.TryGetData(out _), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        // Opens the sheet's drawing, or activates it if it is already open.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(sheetViewId, "Sheet1.dwg", false), out var document));
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new InsertViewClipReferenceCommand(sourceViewId, sheetViewId, TransformationMatrix.Identity, ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10)),
                Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), TransformationMatrix.Identity)).WaitAsync(TimeSpan.FromSeconds(30));
        // Any error text from the command fails the test at once.
        Assert.True(result.TryGetAndHandleCommandOutput(e => Assert.Fail(e), out EmptyOutput _));
        // The environment is built from the application lifetime and is used to open entities by
        // id below.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);

        var draw = new RecordingWorldDraw();
        // Up to 400 passes of 50 ms, about 20 s. Each pass runs pending host work and draws every
        // clip entity into a fresh recorder, stopping once a block primitive has been recorded.
        for (var i = 0; i < 400 && !draw.Primitives.Any(primitive => primitive.Kind == "Block"); i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            draw = new RecordingWorldDraw();
            foreach (var id in Entities(document.DatabaseId))
            {
                if (environment.OpenCadObjectService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
                {
                    using (entity.ToCookie())
                    {
                        // Only entities whose view representation is a clip are drawn, so the
                        // recorded block can only come from the clip.
                        if (entity.RepresentationMediator?.ViewRepresentation is ViewClipReferenceRepresentation)
                        {
                            entity.WorldDraw(draw);
                        }
                    }
                }
            }
        }

        // The clip draws exactly one block.
        Assert.Single(draw.Primitives, primitive => primitive.Kind == "Block");
        Assert.True(documents.TryGetDocument(sourceViewId, out var source));
        var sourceDatabaseId = source.DwgDatabaseId;
        // The source drawing's model-space count is taken before the viewport update and before
        // the fan is added, as the baseline for the last assertion.
        var before = Entities(sourceDatabaseId).Length;

        // The id 7 passed here is the target viewport id that must then show up in the source
        // scene's clip viewports.
        var viewProps = new ViewProps(7, new CadMatrix3D(CadPoint3D.Zero, CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis),
            new CadPoint2D(0, 0), new CadPoint2D(400, 300), new CadPoint2D(4, 4));
        // Every view reactor on the host is told of the update, as the host would do when the
        // sheet's view changes.
        foreach (var reactor in host.ViewReactorManager.Reactors)
        {
            reactor.ViewUpdated(document, viewProps);
        }

        // Waits up to 20 s for viewport 7 to reach the source view's scene.
        Assert.True(SpinWait.SpinUntil(() => ClipViewportTargets(documents, sourceViewId).Contains((nuint)7), TimeSpan.FromSeconds(20)));
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(roomId, out var room));
            // Adding a product with a graphic model to the room should add exactly one entity to
            // the source drawing.
            var fan = access.NewNamedProduct("Fan", null);
            fan.AddFamilyOrThrow<ISpaceGraphicModel>();
            room.NewProductInstance(fan);
        }, TransactionDescription.AddingProduct));
        var after = before;
        // Up to 400 passes of 50 ms, running pending host work and stopping once the count
        // changes.
        for (var i = 0; i < 400 && after == before; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            after = Entities(sourceDatabaseId).Length;
        }

        Assert.Equal(before + 1, after);
        Assert.True(host.DocManager.Close(document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A point in metres on the XY plane, z = 0.
    /// </summary>
    private static Position3D Point(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));

    /// <summary>
    /// A room with a plan view, and a documentation set with a sheet view.
    /// </summary>
    private static (ViewId Plan, ViewId Sheet) RoomAndSheet(IAsyncNestedLifetime project)
    {
        (ViewId, ViewId) created = default;
        // The sheet here gets no documentation-set view position.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var plan = ViewEntitiesPasteTests.NewSpaceView(room, "Plan").Id;
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            var sheet = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            ((IProductView)sheet).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            created = (plan, sheet.Id);
        }, TransactionDescription.AddingProduct));
        return created;
    }

    /// <summary>
    /// The ids in a drawing's model space.
    /// </summary>
    private static ObjectId[] Entities(CadDatabaseId databaseId)
    {
        // Reads the block table, then the record of its model space, and collects the ids of every
        // object that is not erased.
        var database = CadDatabase.Of(databaseId);
        var blocks = database.Get<DbBlockTable>(database.BlockTableId);
        return database.Get<DbBlockTableRecord>(blocks.SpaceRecordId()).NewIterator(skipErased: true).ToArray();
    }

    /// <summary>
    /// The target viewports of the clip viewports the source view's scene holds.
    /// </summary>
    private static nuint[] ClipViewportTargets(IConcurrentReadOnlyDwgViewDocumentContainer documents, ViewId sourceViewId)
    {
        // Returns an empty array while the source view has no document, so the polling caller just
        // waits.
        return documents.TryGetDocument(sourceViewId, out var source)
            ? source.SceneGraphicsController.ClipReferenceViewportsInformationCollector.ViewportInformations.Keys.Select(key => key.TargetCadViewportId).ToArray()
            : [];
    }

    /// <summary>
    /// A room with a plan view, and a documentation set with a sheet view placed in the set (so that its view data is
    /// built).
    /// </summary>
    private static (ProductId Room, ViewId Plan, ViewId Sheet) RoomAndPositionedSheet(IAsyncNestedLifetime project)
    {
        (ProductId, ViewId, ViewId) created = default;
        // Unlike RoomAndSheet, this also adds the documentation-set view position and returns the
        // room id, so a test can add products to the room later.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var plan = ViewEntitiesPasteTests.NewSpaceView(room, "Plan").Id;
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            var sheet = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            ((IProductView)sheet).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            ((IProductView)sheet).AddPredefinedFamilyOrThrow<IDocumentationSetViewPosition>();
            created = (room.Id, plan, sheet.Id);
        }, TransactionDescription.AddingProduct));
        return created;
    }
}
