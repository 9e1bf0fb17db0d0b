/*
 * Tests leaders and graphic symbols placed on a space view and drawn in that view's drawing opened
 * on the host, plus the positional rules of leaders bound to an instance. Most tests set up
 * products and views in a repository transaction, add or change objects through the command bus,
 * then open the view's drawing. Because the drawing is updated asynchronously, they redraw the
 * model space into a fresh recorder on every pass, up to 400 passes. WaitForModelSpace runs the
 * host's pending work between reads. The last test calls the transformation helper directly on
 * proxy leaders built by Leader, with no drawing involved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.CommonValueObjects;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.GraphicSymbol;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Tests;

/// <summary>
/// Leaders put on a view through Eldeza.Editor.Basic.Reactors's handler and drawn in the view opened on the host (Eldeza.CadViewDocuments's leader
/// representations over Eldeza.Bim.CacheControllers's leader data, placed by Eldeza.ModelRepository.CommonFamilyHelpers's transformation helper, their texts formulas over the bound
/// instance's product); the rules of Eldeza.ModelRepository.CommonFamilyHelpers's leader
/// transformation by binding kind.
/// </summary>
public sealed class LeadersAndSymbolsViewTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary data folder, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_slope_leader_added_through_the_command_bus_is_drawn_in_the_opened_view_at_its_position()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction body and read after it, so it starts as default.
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var position = new Position2D(Meters(1), Meters(2));

        // ProductInstanceId.Empty leaves the slope leader unbound; the leader point and the
        // extension line end are both (1 m, 2 m).
        var added = await client.ExecuteCommandAsync(new AddLeaderCommand(viewId, new LeaderPositionParameters(position, position, Meter.Zero),
            ProductInstanceId.Empty, LeaderType.Slope)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // The view's entity can reach the drawing before the leader's representation does: it is drawn until the sign shows.
        var draw = new RecordingWorldDraw();
        // The slope sign is recognised as a three-point polyline. Each pass waits at least 50 ms
        // inside WaitForModelSpace, so 400 passes allow at least 20 s. If the sign never shows,
        // the loop ends and the Assert.Single below fails.
        for (var i = 0; i < 400 && !draw.Primitives.Any(primitive => primitive.Kind == "Polyline" && primitive.Points.Length == 3); i++)
        {
            // A fresh recorder on every pass keeps an earlier pass's primitives from being counted
            // twice.
            draw = new RecordingWorldDraw();
            // The model space must hold exactly one object, the view's entity.
            var drawn = WaitForModelSpace(application, environment, document).Single();
            Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
            using (entity.ToCookie())
            {
                entity.WorldDraw(draw);
            }
        }

        // The slope sign's middle vertex is the leader's position.
        var sign = Assert.Single(draw.Primitives, primitive => primitive.Kind == "Polyline" && primitive.Points.Length == 3);
        // The leader's position of 1 m and 2 m comes out as the drawing point (1, 2, 0), the
        // sign's second of three vertices.
        Assert.Equal(new CadPoint3D(1, 2, 0), sign.Points[1]);
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_leader_bound_to_an_instance_is_drawn_in_the_opened_view_with_its_text_computed_from_the_instance_s_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Resolves the field ids used for the instance's name and the leader's numerator.
        var fieldIds = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project);
        ViewId viewId = default;
        ProductInstanceId fan = default;
        ProductId fanProductId = default;
        InstanceFieldId fanName = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id;
            var fanProduct = access.NewNamedProduct("Fan", null);
            fanProductId = fanProduct.Id;
            // The fan product gets a space graphic model before it is instanced in the room.
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = room.NewProductInstance(fanProduct);
            fan = instance.Id;
            // The field id is built from the instance's product-name family and its Name field, so
            // the formula below reads it through the instance.
            fanName = new InstanceFieldId(instance.GetPredefinedFamilyOrThrow<IProductName>().Id, fieldIds.FromPredefinedFacade<IProductName, string>(name => name.Name));
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var position = new Position2D(Meters(1), Meters(2));
        // Unlike the slope test, this leader is bound to the fan when it is created.
        var added = await client.ExecuteCommandAsync(new AddLeaderCommand(viewId, new LeaderPositionParameters(position, position, Meter.Zero),
            fan, LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));
        // The view holds exactly one simple leader; its family id plus the NumeratorText field
        // gives the formula's target.
        var numerator = new InstanceFieldId(ReadLeaders(repository, viewId).Single().FamilyId,
            fieldIds.FromPredefinedFacade<ISimpleLeader, string?>(leader => leader.NumeratorText));

        // The numerator is the formula dialog's formula over the bound instance's product name.
        await client.ExecuteCommandAsync(new SetFormulaPropertyCommand(numerator, ConstantList.Create(fanName), "{0}")).WaitAsync(TimeSpan.FromSeconds(30));

        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        Assert.Contains("Fan", DrawUntilText(application, environment, document, "Fan"));

        // The product renamed, the drawn leader follows.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(fanProductId, out var product));
            product.GetPredefinedFamilyOrThrow<IProductName>().EditableFacade().SetProperty(name => name.Name, "Exhaust fan");
        }, TransactionDescription.ChangeInstanceProperty));
        // DrawUntilText redraws until "Exhaust fan" appears.
        Assert.Contains("Exhaust fan", DrawUntilText(application, environment, document, "Exhaust fan"));
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_graphic_symbol_on_the_product_s_view_is_drawn_in_the_opened_view_as_its_drawing_s_block()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // CreateDirectory does nothing if the model folder already exists.
        var folder = new Factory<IGraphicSymbolFolderProvider>().Create(project).ModelFolder;
        Directory.CreateDirectory(folder);
        // A file named Damper.dwg is put in the folder with no bytes; only its presence under that
        // name is set up here.
        File.WriteAllBytes(Path.Combine(folder, "Damper.dwg"), []);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            var view = ViewEntitiesPasteTests.NewSpaceView(product, "View1");
            viewId = view.Id;
            // The symbol family is added on the view and hides the damper instance. Its drawing is
            // named by the relative path "Damper.dwg", which is looked up in the folder set up
            // above.
            var damper = product.NewProductInstance(access.NewNamedProduct("Damper", null)).Id;
            ((IProductView)view).AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, damper)
                .SetProperty(symbol => symbol.GraphicSymbol, new GraphicSymbolPath("Damper.dwg"));
        }, TransactionDescription.AddingGraphicObject));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        // Eldeza.Bim.CacheControllers's symbol data names the drawing in the project's symbol folder; Eldeza.CadViewDocuments's representation clones its model
        // space into the view's drawing as a block and draws that block.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // The damper instance and its symbol reach the drawing one after the other: the model space is drawn until the
        // symbol's block shows.
        var draw = new RecordingWorldDraw();
        // Every model-space entity is drawn into the same recorder on each pass, and the loop
        // stops once any block primitive appears.
        for (var i = 0; i < 400 && !draw.Primitives.Any(primitive => primitive.Kind == "Block"); i++)
        {
            draw = new RecordingWorldDraw();
            foreach (var drawn in WaitForModelSpace(application, environment, document))
            {
                Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        // Exactly one block must be drawn, the symbol's.
        Assert.Single(draw.Primitives, primitive => primitive.Kind == "Block");
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_leader_bound_to_an_instance_through_the_command_bus_keeps_its_place_stored_in_the_instance_s_coordinates_and_a_grip_moves_one_point()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductInstanceId fan = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id;
            var fanProduct = access.NewNamedProduct("Fan", null);
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = room.NewProductInstance(fanProduct);
            // The fan instance is moved 10 m along x with unchanged axes.
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(model => model.Transformation, (TransformationMatrix)Shift(10, 0, 0));
            fan = instance.Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // Global positions: leader point (11 m, 2 m), extension line end (13 m, 4 m), zero height.
        var global = new LeaderPositionParameters(new Position2D(Meters(11), Meters(2)), new Position2D(Meters(13), Meters(4)), Meter.Zero);
        // The leader is added unbound, so these global positions are stored as they are.
        var added = await client.ExecuteCommandAsync(new AddLeaderCommand(viewId, global, ProductInstanceId.Empty, LeaderType.Simple))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));
        var leaderId = ReadLeaders(repository, viewId).Single().FamilyId;

        // Binding is a separate command on the existing leader's family id.
        var bound = await client.ExecuteCommandAsync(new BindLeaderPositionToProductInstanceCommand(leaderId, fan)).WaitAsync(TimeSpan.FromSeconds(30));

        // A failed output calls Assert.Fail with the error text; success gives an EmptyOutput.
        Assert.True(bound.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        var leader = ReadLeaders(repository, viewId).Single();
        // Binding through this command gives the WholeLeader kind.
        Assert.Equal((fan, LeaderPositionBindingKind.WholeLeader), (leader.IdOfBoundProductInstance, leader.PositionBindingKind));
        // The stored points are now in the fan's coordinates: 11 − 10 = 1 and 13 − 10 = 3 on x,
        // with y unchanged because the fan is only shifted along x.
        Assert.Equal((new Position2D(Meters(1), Meters(2)), new Position2D(Meters(3), Meters(4))), (leader.Position, leader.ExtensionLinePosition));

        // The leader point's grip dragged by one metre moves that point alone, still stored against the instance.
        var transformer = new Factory<IConcurrentLeaderTransformer>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductView(viewId, out var view));
            // One metre along y, with no x or z movement.
            var shift = new SpaceVector(Meter.Zero, Meters(1), Meter.Zero);
            // The shift is passed by reference and applied to the view's single simple leader.
            transformer.TransformLeaderPosition(access.ReadAccess, view.GetPredefinedFamilies<ISimpleLeader>().Single().AsPredefined(), in shift);
        }, TransactionDescription.ObjectGripping));
        leader = ReadLeaders(repository, viewId).Single();
        // Only the leader point moves, from (1, 2) to (1, 3) in the fan's coordinates; the
        // extension line end stays at (3, 4).
        Assert.Equal((new Position2D(Meters(1), Meters(3)), new Position2D(Meters(3), Meters(4))), (leader.Position, leader.ExtensionLinePosition));
    }

    [Fact]
    public async Task A_moved_instance_carries_the_whole_leader_only_the_extension_line_end_or_nothing_as_the_binding_kind_says()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The helper is called directly here, with no command, drawing or transaction.
        var helper = new Factory<IConcurrentLeaderTransformationHelper>().Create(project);
        // The instance sits 10 m along x; the move shifts it 5 m along y.
        var instance = Shift(10, 0, 0);
        var move = Shift(0, 5, 0);
        // The height is 1 m, so the round trip below also checks that the height is kept.
        var global = new LeaderPositionParameters(new Position2D(Meters(11), Meters(2)), new Position2D(Meters(13), Meters(4)), Meters(1));
        // Worked values under the 5 m move along y. None keeps both points at (11, 2) and (13, 4).
        // ExtensionLineOnly moves only the extension end, from y 4 to 9. WholeLeader moves both
        // points, from y 2 to 7 and from y 4 to 9.
        var expected = new Dictionary<LeaderPositionBindingKind, (Position2D Leader, Position2D ExtensionLine)>
        {
            [LeaderPositionBindingKind.None] = (new(Meters(11), Meters(2)), new(Meters(13), Meters(4))),
            [LeaderPositionBindingKind.ExtensionLineOnly] = (new(Meters(11), Meters(2)), new(Meters(13), Meters(9))),
            [LeaderPositionBindingKind.WholeLeader] = (new(Meters(11), Meters(7)), new(Meters(13), Meters(9))),
        };

        foreach (var (kind, (leaderPoint, extensionLinePoint)) in expected)
        {
            // Stored against the instance, then read back with the instance moved: each kind follows the move as far
            // as it is bound, and an unmoved read gives back the global positions it was stored from.
            var stored = helper.ConvertGlobalLeaderPositionsToPositionsProperties(kind, global, instance, TransformationMatrixStruct.Identity);
            var leader = Leader(kind, stored);
            // Identity is passed where the moved read below passes the move.
            var unmoved = helper.GetGlobalPositions(leader, instance, TransformationMatrixStruct.Identity, TransformationMatrixStruct.Identity);
            var moved = helper.GetGlobalPositions(leader, instance, move, TransformationMatrixStruct.Identity);

            // The whole parameter set, height included, must round-trip unchanged for every kind.
            Assert.Equal(global, unmoved);
            Assert.Equal((leaderPoint, extensionLinePoint), (moved.LeaderPosition, moved.ExtensionLinePosition));
        }

        // The whole leader is stored in the instance's coordinates; an unbound one as it is.
        Assert.Equal(new Position2D(Meters(1), Meters(2)),
            helper.ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind.WholeLeader, global, instance, TransformationMatrixStruct.Identity).LeaderPosition);
        Assert.Equal(global.LeaderPosition,
            helper.ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind.None, global, instance, TransformationMatrixStruct.Identity).LeaderPosition);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Turns a plain number of metres into the Meter value type used throughout.
    /// </summary>
    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// X, Y and Z axes with a new origin make a pure translation by (x, y, z) metres.
    /// </summary>
    private static TransformationMatrixStruct Shift(double x, double y, double z) =>
        new(new Position3D(Meters(x), Meters(y), Meters(z)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

    /// <summary>
    /// A leader of the binding kind with the stored positions; a bound kind is bound to some instance.
    /// </summary>
    private static ILeaderBase Leader(LeaderPositionBindingKind kind, LeaderFamilyPositionProperties stored)
    {
        // DispatchProxy.Create returns an ILeaderBase backed by an Answering instance. The cast
        // through object reaches that instance to fill its answers, keyed by getter method names.
        // A bound kind gets a new random instance id; None gets ProductInstanceId.Empty.
        var leader = DispatchProxy.Create<ILeaderBase, Answering>();
        ((Answering)(object)leader).Values = new Dictionary<string, object?>
        {
            ["get_PositionBindingKind"] = kind,
            ["get_IdOfBoundProductInstance"] = kind == LeaderPositionBindingKind.None
                ? ProductInstanceId.Empty
                : new ProductInstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))),
            ["get_Position"] = stored.LeaderPosition,
            ["get_ExtensionLinePosition"] = stored.ExtensionLinePosition,
            ["get_PositionHeight"] = stored.LeaderPositionHeight,
        };
        return leader;
    }

    /// <summary>
    /// DispatchProxy requires a proxy type that is not sealed and has a parameterless constructor.
    /// </summary>
    public class Answering : DispatchProxy
    {
        public Dictionary<string, object?> Values { get; set; } = [];

        /// <summary>
        /// Any member missing from Values throws, so the test fails if the helper reads something
        /// the leader was not given.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            Values.TryGetValue(targetMethod!.Name, out var value) ? value : throw new InvalidOperationException($"{targetMethod.Name} was not to be called.");
    }

    /// <summary>
    /// Reads the view's simple leaders as facades inside a default transaction; callers use the
    /// list after the transaction ends.
    /// </summary>
    internal static List<ISimpleLeader> ReadLeaders(IConcurrentRepository repository, ViewId viewId)
    {
        var leaders = new List<ISimpleLeader>();
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductView(viewId, out var view));
            leaders.AddRange(view.GetPredefinedFamilies<ISimpleLeader>().Select(family => family.Facade()));
        }, TransactionDescription.Default));
        return leaders;
    }

    /// <summary>
    /// The texts drawn by the drawing's model space, drawn again until the text shows (the view is updated asynchronously).
    /// </summary>
    private static List<string> DrawUntilText(StartedApplication application, CadEnvironment environment, CadDocumentCookie document, string text)
    {
        var draw = new RecordingWorldDraw();
        // Stops as soon as the text is drawn, or after 400 passes; the last pass's texts are
        // returned either way, so callers assert on them.
        for (var i = 0; i < 400 && !draw.Texts.Contains(text); i++)
        {
            draw = new RecordingWorldDraw();
            foreach (var drawn in WaitForModelSpace(application, environment, document))
            {
                Assert.True(environment.OpenCadObjectService.TryOpen(drawn, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        return draw.Texts;
    }

    /// <summary>
    /// The drawing's model space once the host has drawn into it (anything, or <paramref name="count"/> entities), 20 s at most.
    /// </summary>
    internal static ObjectId[] WaitForModelSpace(StartedApplication application, CadEnvironment environment, CadDocumentCookie document, int? count = null)
    {
        // Starts empty, so at least one read is always made. Without a count it waits for any
        // object; with one it waits for exactly that many. 400 reads 50 ms apart give at most
        // about 20 s, and the last read is returned even if the condition was never met.
        ObjectId[] ids = [];
        for (var i = 0; i < 400 && (count is null ? ids.Length == 0 : ids.Length != count); i++)
        {
            Thread.Sleep(50);
            // Runs the host's queued work so the drawing can change between reads.
            application.Host.ContextExecutor.RunPending();
            // The block table and model space are reopened on each read and released at the end of
            // each pass.
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            ids = modelSpace.Object.NewIterator().ToArray();
        }

        return ids;
    }
}
