/*
 * Exercises the viewport scene dump piece by piece: the culling parameters provider turns a
 * drawing's active viewport into a rectangle in meters, the scene provider builds the view's scene
 * for that rectangle, and the file writer asks a picker for a path and hands scene and viewport to
 * a serializer. ViewWithVolume prepares a room with a linear volume in a view showing projection
 * and waits until its drawing holds drawn primitives; the first two tests depend on it. The last
 * two use the provider and writer without a project. The picker and failing serializer are nested
 * classes at the end.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadExportToDwg.Commands.SceneDump;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Projection;
using Eldeza.CadViewEntities;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using ExportStrings = Eldeza.CadExportToDwg.Commands.Resources.Strings;
using SceneMesh = Prisarix.Common.ValueObjects.Geometry.Projection.Mesh;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadExportToDwg.Commands's dump of the active viewport's scene: the scene of a view with a drawn product written to the file picked, as the
/// command joins its parts; the command, typed on the host's command table in the view's drawing, refuses a drawing with no active
/// viewport; the top-view rule and rectangle the viewport gives, and the writer's cancelled and failed writes.
/// </summary>
public sealed class DumpViewportSceneTests : IDisposable
{
    /// <summary>
    /// The name must be registered in the ELDEZA_COMMON group, and it is the one typed on the host
    /// in the refusal test.
    /// </summary>
    private const string CommandName = "ELDEZA_DUMP_VIEWPORT_SCENE_TO_ZIP";

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The command's save-file dialog is Windows Forms, which does not load here: the command's run is followed up to the
    /// writer (the refusal below runs it), and the scene is written as the command joins its parts, the path picked given.
    /// </summary>
    [Fact]
    public async Task The_scene_of_the_active_top_viewport_of_a_view_with_a_drawn_product_is_written_to_the_picked_file_as_the_command_joins_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var path = Path.Combine(_dataFolder, "Scene.zip");
        // Returns only once the view's drawing holds drawn primitives, so the scene built below
        // has meshes.
        var parameters = ViewWithVolume(application, project);
        var database = CadDatabase.Of(parameters.Document.Database.Id);
        // A 1e7 by 1e7 viewport is made active so the drawn product falls inside it; without an
        // active viewport the command refuses, as the next test shows.
        database.ActiveViewportId = database.Add(new DbViewportTableRecord { Width = 1e7, Height = 1e7 }, default);
        // The drawing's scale divides drawing units into the meters of the culling rectangle.
        var scale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

        // The provider must report Success before the scene is built from the culling parameters
        // it outputs.
        Assert.Equal(ActiveViewportCullingStatus.Success, new Factory<IConcurrentActiveViewportCullingParametersProvider>().Create(project)
            .TryGetCullingParameters(application.Host.OpenCadObjectService, parameters.Document.Database, scale, out var culling));
        var built = new Factory<IConcurrentViewportSceneProvider>().Create(project).BuildViewportScene(parameters.ViewId, culling, CancellationToken.None);
        // The culling corners are turned from meters into floats in the order lower-left X, Y,
        // then upper-right X, Y.
        var viewport = new SceneViewport((float)Meter.ValueInMeter(culling.LowerLeftDcCorner.X), (float)Meter.ValueInMeter(culling.LowerLeftDcCorner.Y),
            (float)Meter.ValueInMeter(culling.UpperRightDcCorner.X), (float)Meter.ValueInMeter(culling.UpperRightDcCorner.Y));
        // Write must return true with the picker answering the path and the project's serializer
        // doing the writing.
        Assert.True(new ConcurrentDumpViewportSceneFileWriter(new AnsweringPicker(path), new Factory<IConcurrentSceneSerializer>().Create(project))
            .Write(built.Scene, viewport));

        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", CommandName));
        using var archive = ZipFile.OpenRead(path);
        // A missing scene entry throws here, which fails the test.
        using var json = JsonDocument.Parse(archive.GetEntry(SceneSerializer.SceneEntryName)!.Open());
        // With the default center, the 1e7-wide viewport's right edge lies at 5e6 drawing units;
        // divided by the scale it gives maxX in meters, checked to three decimals.
        Assert.Equal(5e6 / scale, json.RootElement.GetProperty("viewport").GetProperty("maxX").GetDouble(), 3);
        var meshes = json.RootElement.GetProperty("meshes").EnumerateArray().ToArray();
        Assert.Equal(built.Scene.Meshes.Count, meshes.Length);
        // vertices counts flat coordinates, three per vertex; indices are read as integers for the
        // range check below.
        var (vertices, indices) = (meshes[0].GetProperty("vertices").GetArrayLength(), meshes[0].GetProperty("indices").EnumerateArray().Select(i => i.GetInt32()).ToArray());
        // At least 9 coordinates means at least three vertices, and the indices must come in whole
        // triangles.
        Assert.True(vertices >= 9 && vertices % 3 == 0 && indices.Length >= 3 && indices.Length % 3 == 0);
        // Every index must point at an existing vertex: the highest allowed is the vertex count,
        // vertices / 3, minus one.
        Assert.All(indices, index => Assert.InRange(index, 0, vertices / 3 - 1));
    }

    [Fact]
    public async Task A_drawing_with_no_active_viewport_is_refused_by_the_command_with_an_error()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Notifications are listened to before the command is typed so its error is not missed.
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var parameters = ViewWithVolume(application, project);

        // Typed on the host like a user command, so the command's own run reaches the
        // missing-viewport check.
        CadProjectDemoInsertCommandTests.TypeOnHost(application, CommandName, parameters.Document);

        // Opening the view's drawing warns first (the host stand-in has no line types to load).
        var notification = await notifications.Next(n => n.Level != NotificationLevel.Warning);
        // The first non-warning notification must be the missing active viewport error.
        Assert.Equal((NotificationLevel.Error, ExportStrings.DumpViewportSceneNoActiveViewportCamera), (notification.Level, notification.Message));
    }

    [Fact]
    public void Only_an_untwisted_top_view_gives_the_viewport_rectangle_in_meters_and_a_turned_or_tilted_one_is_refused()
    {
        // A bare CAD application with no project: the provider needs only the drawing and its
        // active viewport.
        var host = new Prisarix.CadInterop.CadApplication();
        var drawing = host.DocManager.Open("View1.dwg").Database;
        var database = CadDatabase.Of(drawing.Id);
        // Center (300, 200), width 400 and height 100 span 100 to 500 in x and 150 to 250 in y, in
        // drawing units.
        var viewport = new DbViewportTableRecord { CenterPoint = new CadPoint2D(300, 200), Width = 400, Height = 100 };
        database.ActiveViewportId = database.Add(viewport, default);
        var provider = new ConcurrentActiveViewportCullingParametersProvider();

        // With scale 100 the corners come out as (1, 1.5) and (5, 2.5) meters, as asserted below.
        var status = provider.TryGetCullingParameters(host.OpenCadObjectService, drawing, new Prisarix.Common.InternationalSystemOfUnits.PositiveScalar(100), out var culling);
        // The record is changed after it was added, and the provider reads the new twist on its
        // next call.
        viewport.ViewTwist = 0.5;
        var turned = provider.TryGetCullingParameters(host.OpenCadObjectService, drawing, new Prisarix.Common.InternationalSystemOfUnits.PositiveScalar(100), out _);
        (viewport.ViewTwist, viewport.ViewDirection) = (0, new CadVector3D(1, 0, 1));
        // Twist is reset and the view direction tilted to (1, 0, 1), which is also refused.
        var tilted = provider.TryGetCullingParameters(host.OpenCadObjectService, drawing, new Prisarix.Common.InternationalSystemOfUnits.PositiveScalar(100), out _);

        Assert.Equal(ActiveViewportCullingStatus.Success, status);
        Assert.Equal((1d, 1.5d, 5d, 2.5d), (Meter.ValueInMeter(culling.LowerLeftDcCorner.X), Meter.ValueInMeter(culling.LowerLeftDcCorner.Y),
            Meter.ValueInMeter(culling.UpperRightDcCorner.X), Meter.ValueInMeter(culling.UpperRightDcCorner.Y)));
        Assert.Equal((ActiveViewportCullingStatus.NotTopView, ActiveViewportCullingStatus.NotTopView), (turned, tilted));
    }

    [Fact]
    public void A_cancelled_pick_writes_nothing_and_a_failed_serialization_leaves_no_file_and_throws_on()
    {
        Directory.CreateDirectory(_dataFolder);
        var path = Path.Combine(_dataFolder, "Scene.zip");
        // The smallest valid scene: one mesh of a single triangle with indices 0, 1, 2.
        var scene = new Scene([new SceneMesh([new(0, 0, 0), new(1, 0, 0), new(0, 1, 0)], [0, 1, 2], 1)]);
        var viewport = new SceneViewport(0, 0, 1, 1);

        // A picker answering null stands for a cancelled dialog: Write returns false and no file
        // is made.
        var cancelled = new ConcurrentDumpViewportSceneFileWriter(new AnsweringPicker(null), new ConcurrentSceneSerializer()).Write(scene, viewport);

        Assert.False(cancelled);
        Assert.False(File.Exists(path));
        // The serializer writes a byte and then throws; the IOException reaches the caller and the
        // partial file is removed, as the next line checks.
        Assert.Throws<IOException>(() => new ConcurrentDumpViewportSceneFileWriter(new AnsweringPicker(path), new FailingSerializer()).Write(scene, viewport));
        Assert.False(File.Exists(path));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product with a linear volume and a space view showing projection, the view's drawing opened as the program opens it
    /// and drawn into; the command parameters Eldeza.CadCommands.Implementation's provider gives a command typed on that drawing.
    /// </summary>
    private static ProjectDocumentCommandParameters ViewWithVolume(StartedApplication application, IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Room", null);
            // ShowProjection is turned on so the view's drawing gets projection to draw.
            var view = ViewEntitiesPasteTests.NewSpaceView(product, "View1");
            ((IProductView)view).GetPredefinedFamilyOrThrow<ISpaceDwgViewParameters>().EditableFacade().SetProperty(p => p.ShowProjection, true);
            viewId = view.Id;
            // A 2 m long volume with 0.5 by 0.5 m ends at both sides.
            product.AddFamilyOrThrow<ILinearVolume>().EditableFacade()
                .SetProperty(volume => volume.Length, Length.CreateOrThrow(Meter.FromMeter(2)))
                .SetProperty(volume => volume.TargetLength, (Distance)Length.CreateOrThrow(Meter.FromMeter(2)))
                .SetProperty(volume => volume.InWidth, Length.CreateOrThrow(Meter.FromMeter(0.5)))
                .SetProperty(volume => volume.InHeight, Length.CreateOrThrow(Meter.FromMeter(0.5)))
                .SetProperty(volume => volume.OutWidth, Length.CreateOrThrow(Meter.FromMeter(0.5)))
                .SetProperty(volume => volume.OutHeight, Length.CreateOrThrow(Meter.FromMeter(0.5)));
        }, TransactionDescription.AddingProduct));
        var parameters = CadProjectDemoInsertCommandTests.OpenView(application, project, viewId);
        var document = parameters.Document;
        // An environment built from the host's own, used to open the drawing's block table and
        // model space below.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var drawn = false;
        // Up to 800 rounds of 50 ms, so about 40 seconds, until any entity in model space draws
        // something.
        for (var i = 0; i < 800 && !drawn; i++)
        {
            Thread.Sleep(50);
            // Pending work on the host's context runs before each check; otherwise nothing queued
            // there would run.
            application.Host.ContextExecutor.RunPending();
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            // Collects what the entities draw; a fresh recorder per round means only the current
            // state counts.
            var draw = new RecordingWorldDraw();
            foreach (var id in modelSpace.Object.NewIterator().ToArray())
            {
                // Only space rigid view entities are drawn; other objects in model space are
                // skipped.
                if (environment.OpenCadObjectService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
                {
                    // The cookie is disposed right after drawing, before the next entity is
                    // opened.
                    using (entity.ToCookie())
                    {
                        entity.WorldDraw(draw);
                    }
                }
            }

            drawn = draw.Primitives.Any();
        }

        Assert.True(drawn);
        return parameters;
    }

    /// <summary>
    /// The save-file dialog answered: the path given, or cancelled when none is.
    /// </summary>
    private sealed class AnsweringPicker(string? path) : IConcurrentFilePathPicker
    {
        /// <summary>
        /// Answers as a save-file dialog would: the given path with true, or false when no path was
        /// given.
        /// </summary>
        public bool TryGetSavePath(string filter, [MaybeNullWhen(false)] out string picked)
        {
            picked = path;
            return path != null;
        }
    }

    private sealed class FailingSerializer : IConcurrentSceneSerializer
    {
        public void Serialize(Scene scene, SceneViewport viewport, Stream destination)
        {
            // A byte is written before throwing so a non-empty partial file exists, which the
            // writer must then remove.
            destination.WriteByte(1);
            throw new IOException("The disk is full.");
        }
    }
}
