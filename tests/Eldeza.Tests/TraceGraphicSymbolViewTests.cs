/*
 * Each test builds a room product with a view and a duct instance whose axis runs through given
 * points. It then adds graphic symbols either by invoking the typed CAD command on a selection or
 * by sending commands to the bus. The symbols are read back from the view's facades, and the
 * view's drawn entities are replayed into a RecordingWorldDraw to check the primitives. The model
 * and the drawing update asynchronously, so the helpers poll: up to 400 passes in WaitForEntity
 * and DrawSymbolUntil, and a read loop with 50 ms pauses. Each test opens View1.dwg for the room's
 * view and closes it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;

namespace Eldeza.Tests;

/// <summary>
/// Trace graphic symbols added by Eldeza.CadProjectDemo.Commands's command typed on the host (Eldeza.Editor.Basic.Reactors's handler) and drawn along their element's axis
/// in the view opened on the host (Eldeza.CadViewDocuments's trace symbol representations, by the axis's interpolation); element graphic
/// symbols added through the command bus (Eldeza.Editor.Basic.Reactors's handler) placed at the element's axis origin and drawn as their
/// drawing's block.
/// </summary>
public sealed class TraceGraphicSymbolViewTests : IDisposable
{
    /// <summary>
    /// A new instance is built for each test, so each test runs on its own temporary data folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_trace_graphic_symbol_added_by_the_typed_command_is_drawn_along_the_selected_duct_s_axis()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // This is a straight duct from (0, 0) to (3, 0) in metres.
        var (viewId, _, duct) = RoomWithDuct(project, TraceSegmentInterpolation.Linear, At(0, 0), At(3, 0));
        var host = application.Host;
        // Wraps the host's environment; its open-object service is used later to open and draw
        // entities.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());
        // Opens or creates View1.dwg for the room's view. The returned document is used for
        // selection, drawing and the final close.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // The duct's representation must appear in the drawing before it can be selected by its
        // object id.
        var ductEntity = WaitForEntity<ProductInstanceViewRepresentation>(application, environment, document);
        // The selection holds only the duct's entity, with no sub-entities, and the typed command
        // acts on this selection.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(ductEntity, [])]));

        // The command is invoked by its group and name on the host, as if typed in the document.
        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_ADD_TRACE_GRAPHIC_SYMBOL", host.CreateEnvironment(), document);

        // Bound to the duct, a linear axis's symbol starts with its two ends unshifted.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Starts empty; the loop reads every 50 ms for up to 400 tries (about 20 s) and stops once
        // a symbol appears.
        List<(ProductInstanceId Hidden, IReadOnlyList<Position3D> Offsets)> symbols = [];
        for (var i = 0; i < 400 && symbols.Count == 0; i++)
        {
            Thread.Sleep(50);
            symbols = ReadSymbols<ITraceGraphicSymbol, (ProductInstanceId, IReadOnlyList<Position3D>)>(repository, viewId,
                symbol => (symbol.HiddenObjectId, symbol.OffsetPoints));
        }

        // Exactly one symbol is created, and its hidden object id is the duct instance it was
        // added for.
        var (hidden, offsets) = Assert.Single(symbols);
        Assert.Equal(duct, hidden);
        // A linear axis has two interpolation points, so the symbol gets two offsets, both zero.
        Assert.Equal([Position3D.Zero, Position3D.Zero], offsets);
        // The symbol is drawn as a polyline through the axis ends, with metres mapping to drawing
        // units 1:1 here, so (3, 0) becomes (3, 0, 0).
        var line = DrawSymbolUntil(application, environment, document, primitive => primitive.Kind == "Polyline");
        Assert.Equal([new CadPoint3D(0, 0, 0), new CadPoint3D(3, 0, 0)], line.Points);
        // Close returns true once the document has been closed.
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_trace_graphic_symbol_on_an_arc_axis_gets_an_offset_per_point_and_is_drawn_as_the_arc_and_other_elements_get_none()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The arc axis runs through three points: start (0, 0), middle (1, 1) and end (2, 0).
        var (viewId, roomId, duct) = RoomWithDuct(project, TraceSegmentInterpolation.CircularArc, At(0, 0), At(1, 1), At(2, 0));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The fan is a second element in the same room: it has a graphic model but no axis.
        ProductInstanceId fan = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(roomId, out var room));
            var fanProduct = access.NewNamedProduct("Fan", null);
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            fan = room.NewProductInstance(fanProduct).Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The fan has no axis; the duct, listed twice, gets one symbol.
        var added = await client.ExecuteCommandAsync(new AddTraceGraphicSymbolsCommand(viewId, ConstantList.Create(fan, duct, duct)))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out var ids));
        Assert.Equal(1, ids.Count);
        // Sending the duct again yields no id, because an element that already has a symbol gets
        // no second one.
        var again = await client.ExecuteCommandAsync(new AddTraceGraphicSymbolsCommand(viewId, ConstantList.Create(duct)))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(again.TryGetOutput(out var noIds));
        Assert.Equal(0, noIds.Count);
        var offsets = Assert.Single(ReadSymbols<ITraceGraphicSymbol, IReadOnlyList<Position3D>>(repository, viewId, symbol => symbol.OffsetPoints));
        // The arc has three interpolation points, so the symbol gets three zero offsets.
        Assert.Equal([Position3D.Zero, Position3D.Zero, Position3D.Zero], offsets);

        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // The arc symbol is drawn as an Arc primitive through the axis's three points.
        var arc = DrawSymbolUntil(application, environment, document, primitive => primitive.Kind == "Arc");
        Assert.Equal([new CadPoint3D(0, 0, 0), new CadPoint3D(1, 1, 0), new CadPoint3D(2, 0, 0)], arc.Points);
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_graphic_symbol_added_through_the_command_bus_stands_at_the_element_s_axis_origin_and_is_drawn_as_its_drawing_s_block()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Creates the model symbol folder and an empty Damper.dwg in it, under the name the
        // command below passes.
        var folder = new Factory<IGraphicSymbolFolderProvider>().Create(project).ModelFolder;
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "Damper.dwg"), []);
        // The axis starts at (2, 1), which is where the symbol is expected to stand.
        var (viewId, _, duct) = RoomWithDuct(project, TraceSegmentInterpolation.Linear, At(2, 1), At(5, 1));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var added = await client.ExecuteCommandAsync(new AddGraphicSymbolsCommand(viewId, ConstantList.Create(duct), new GraphicSymbolPath("Damper.dwg")))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(added.TryGetOutput(out var ids));
        // Reads each element symbol's family id, hidden object, drawing path and translation from
        // the view.
        var symbol = Assert.Single(ReadSymbols<IElementGraphicSymbol, (FamilyId, ProductInstanceId, GraphicSymbolPath, Position3D)>(
            new Factory<IConcurrentRepository>().Create(project), viewId,
            symbol => (symbol.FamilyId, symbol.HiddenObjectId, symbol.GraphicSymbol, symbol.Transformation.Translation)));
        Assert.Equal(1, ids.Count);
        // The returned id is the symbol's family id, and the symbol is placed at the duct axis's
        // first point.
        Assert.Equal((ids[0], duct, new GraphicSymbolPath("Damper.dwg"), At(2, 1)), symbol);
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // Each pass starts a fresh recorder and draws every model-space entity again. Primitives
        // from earlier passes never count, and the loop stops after 400 passes or once a Block is
        // drawn.
        var draw = new RecordingWorldDraw();
        for (var i = 0; i < 400 && !draw.Primitives.Any(primitive => primitive.Kind == "Block"); i++)
        {
            draw = new RecordingWorldDraw();
            foreach (var drawn in LeadersAndSymbolsViewTests.WaitForModelSpace(application, environment, document))
            {
                // Each drawn object is opened for read, and the using block scopes the open object
                // to the draw call.
                Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        // Exactly one Block primitive must be drawn among all entities in the drawing.
        Assert.Single(draw.Primitives, primitive => primitive.Kind == "Block");
        Assert.True(application.Host.DocManager.Close(document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Builds a point in metres on the z = 0 plane.
    /// </summary>
    private static Position3D At(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), Meter.Zero);

    /// <summary>
    /// A room's view holding an instance of a duct whose axis runs through the points.
    /// </summary>
    private static (ViewId View, ProductId Room, ProductInstanceId Duct) RoomWithDuct(IAsyncNestedLifetime project, TraceSegmentInterpolation interpolation,
        params Position3D[] points)
    {
        // Builds everything in one transaction: a named room with the space view View1, a duct
        // product carrying a graphic model and an axis, and one duct instance in the room.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        (ViewId, ProductId, ProductInstanceId) created = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var viewId = ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id;
            var ductProduct = access.NewNamedProduct("Duct", null);
            ductProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            // The interpolation and points are set together on the editable facade, so the axis is
            // both linear or arc and placed in the same step.
            ductProduct.AddFamilyOrThrow<IAxis>().EditableFacade()
                .SetProperty(axis => axis.TraceSegmentInterpolation, interpolation)
                .SetProperty(axis => axis.InterpolationPoints, points);
            created = (viewId, room.Id, room.NewProductInstance(ductProduct).Id);
        }, TransactionDescription.AddingProduct));
        return created;
    }

    /// <summary>
    /// Returns one projected value per facade of type T in the view; the list is empty while the
    /// bus has not yet applied the command.
    /// </summary>
    private static List<TResult> ReadSymbols<T, TResult>(IConcurrentRepository repository, ViewId viewId, Func<T, TResult> read)
        where T : class, IGraphicSymbol
    {
        using var connection = repository.ReadConnection();
        Assert.True(connection.TryGetProductView(viewId, out var view));
        return view.GetPredefinedFacades<T>().Select(read).ToList();
    }

    /// <summary>
    /// The trace symbol's entity drawn until it draws the primitive (the view is updated asynchronously).
    /// </summary>
    private static (string Kind, CadPoint3D[] Points, Color Color) DrawSymbolUntil(StartedApplication application, CadEnvironment environment,
        CadDocumentCookie document, Func<(string Kind, CadPoint3D[] Points, Color Color), bool> drawn)
    {
        // Each pass starts a fresh recorder, waits for the trace symbol's entity and draws it.
        // This repeats up to 400 times until a primitive matches.
        var draw = new RecordingWorldDraw();
        for (var i = 0; i < 400 && !draw.Primitives.Any(drawn); i++)
        {
            draw = new RecordingWorldDraw();
            var symbol = WaitForEntity<TraceGraphicSymbolViewRepresentationMediator>(application, environment, document);
            Assert.True(environment.OpenCadObjectService.TryOpen(symbol, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
            using (entity.ToCookie())
            {
                entity.WorldDraw(draw);
            }
        }

        // Assert.Single fails both when nothing matched after all passes and when more than one
        // primitive matched.
        return Assert.Single(draw.Primitives, primitive => drawn(primitive));
    }

    private static ObjectId WaitForEntity<T>(StartedApplication application, CadEnvironment environment, CadDocumentCookie document)
        where T : IViewRepresentation
    {
        // found stays null until an entity whose representation has type T is seen in model space.
        ObjectId found = default;
        for (var i = 0; i < 400 && found.IsNull; i++)
        {
            foreach (var id in LeadersAndSymbolsViewTests.WaitForModelSpace(application, environment, document))
            {
                // Only the first match is kept, even if later entities also have a representation
                // of type T.
                if (found.IsNull && environment.OpenCadObjectService.TryGetViewRepresentation<T>(id, out _))
                {
                    found = id;
                }
            }
        }

        // Fails if no such entity appeared within 400 passes over model space.
        Assert.False(found.IsNull);
        return found;
    }
}
