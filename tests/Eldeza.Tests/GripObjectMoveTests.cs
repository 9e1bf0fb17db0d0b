/*
 * Moves an elbow between two routed ducts in two ways and checks where it ends up. Each test
 * starts an application on its own temporary data folder, seeds a model with
 * ClosingTraceSegmentTests.Seed, and inserts two trace segments, the second starting from the
 * connection the first answered, so an elbow is placed at the turn. The first test sends a grip
 * move over the command bus. The second selects the elbow's drawn entity, queues two answer points
 * and types the associative move command on the host. Elbow and Ducts read positions through a
 * fresh read connection after each step, and Dispose deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// A product instance's grip dragged as Eldeza.CadViewDocuments's collector sends it: <see cref="GripObjectMoveCommand"/> through the
/// project's command bus, answered by Eldeza.Editor.Basic.Reactors's handler over Eldeza.ServerUtils's grips movers; and the associative move command typed on
/// the host in the view's drawing opened as the program opens it, moving an elbow between two routed ducts: Eldeza.Bim.CacheControllers's
/// controller builds the traces graph from the model, the session moves the ducts' ends along, and Eldeza.Editor.Basic.Reactors's handler
/// commits it.
/// </summary>
public sealed class GripObjectMoveTests : IDisposable
{
    /// <summary>
    /// A fresh Guid per test class instance keeps each test's project data apart; Dispose removes
    /// the folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_elbow_between_two_ducts_dragged_by_its_grip_is_moved_by_the_grip_s_offset()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        // The first segment has no previous connection and allows no joint element, so it simply
        // runs from (0, 0) to (3, 0).
        var first = await Insert(client, model, ConstantSet<ModelId>.Empty, null, At(0, 0), At(3, 0));
        Assert.True(first.TryGetFallibleCommandOutput(out var errors, out var firstSegment), string.Join("; ", errors));
        // Continuing from the first segment's answered connection and turning to (3, 3), with only
        // the elbow product allowed, puts the elbow at the turn; Elbow below relies on Single to
        // require exactly one.
        await Insert(client, model, ConstantSet.Create(model.Elbow), firstSegment.InsertedTraceConnection, At(3, 0), At(3, 3));
        // The elbow's id and its position before the move build the grip and the expected result.
        var (elbow, placed) = Elbow(repository, model);

        // The offset is 1 m along Z only, so the expected position differs from placed in Z alone.
        var offset = new SpaceVector(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(1));
        // One event for the elbow in the model's view: the offset plus a single translation grip
        // at index 0 standing at the elbow's current position. The 30 s WaitAsync turns a hung
        // handler into a TimeoutException.
        var moved = await client.ExecuteCommandAsync(new GripObjectMoveCommand(ConstantList.Create(new GripSpaceObjectMovedEventArgs(
                new ProductInstanceOrFamilyId(elbow), model.View, offset, ConstantList.Create(new InstanceGrip(elbow.AsUntyped(), 0, placed, GripMode.Translation))))))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // Any error output fails the test with its message; success carries an EmptyOutput.
        Assert.True(moved.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // Reads back through a new connection: the elbow must sit exactly at placed + offset, 1 m
        // higher.
        Assert.Equal(placed + offset, Elbow(repository, model).Position);
    }

    [Fact]
    public async Task An_elbow_between_two_ducts_moved_by_the_associative_move_command_on_the_host_takes_the_ducts_ends_along()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        // A named model (no template) with a view the program opens: a drawing file, a name and space parameters.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The host product is the model. The copy made with the with-expression swaps in the
            // new view's id, so every later insert and the view opened below use it.
            Assert.True(access.TryGetProduct(model.Host, out var host));
            host.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Model");
            model = model with { View = ViewEntitiesPasteTests.NewSpaceView(host, "View1").Id };
        }, TransactionDescription.AddingProduct));
        var first = await Insert(client, model, ConstantSet<ModelId>.Empty, null, At(0, 0), At(3, 0));
        Assert.True(first.TryGetFallibleCommandOutput(out var errors, out var firstSegment), string.Join("; ", errors));
        await Insert(client, model, ConstantSet.Create(model.Elbow), firstSegment.InsertedTraceConnection, At(3, 0), At(3, 3));
        var (elbow, placed) = Elbow(repository, model);
        // Duct axes before the move, so the carried duct's start can be compared afterwards.
        var ductsBefore = Ducts(repository, model);
        var parameters = CadProjectDemoInsertCommandTests.OpenView(application, project, model.View);
        await using var listening = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(listening);
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        // Only meaningful once the spin below returns true.
        ObjectId elbowEntity = default;
        Assert.True(SpinWait.SpinUntil(() =>
        {
            // The view's document attaches through the host's context, so pending host work is
            // pumped on every spin until the document exists and maps the elbow to its drawn
            // entity.
            application.Host.ContextExecutor.RunPending();
            return documents.TryGetDocument(model.View, out var attached) && attached.DwgViewDocumentObjectIdMap.TryGetObjectId(elbow.AsUntyped(), out elbowEntity);
        }, TimeSpan.FromSeconds(20)));
        // Model metres times the view's DWG scale give drawing coordinates for the answers below.
        var (document, scale) = (parameters.Document, parameters.DwgViewDataEntry.GetDwgScaleOrDefault());
        // Snapshot of model space before the command, compared at the end.
        var drawn = AddLeaderCadCommandTests.ModelSpace(GripAssociativeMoveSessionTests.Environment(application), document);
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(elbowEntity, [])]));
        // Two answers queued in order: a base point at the elbow and a point 1 m further along X,
        // both scaled, so the displacement in model metres is (1, 0, 0).
        application.Host.InputManager.Answer(new CadPoint3D(placed.X.Value * scale, placed.Y.Value * scale, 0));
        application.Host.InputManager.Answer(new CadPoint3D((placed.X.Value + 1) * scale, placed.Y.Value * scale, 0));

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_ASSOCIATIVE_MOVE", document);

        // The move commits asynchronously, so the position is polled for up to 30 s. On timeout,
        // the message joins the logged errors, the input transcript and the drained notifications.
        Assert.True(SpinWait.SpinUntil(() => Elbow(repository, model).Position.Equals(placed + new SpaceVector(Meter.FromMeter(1), Meter.FromMeter(0), Meter.FromMeter(0))),
            TimeSpan.FromSeconds(30)), string.Join("\n", application.LoggedErrors().Concat(application.Host.InputManager.Transcript).Concat(notifications.Drain().Select(n => n.Level + ": " + n.Message))));
        // The duct ending at the elbow is stretched by the move, its start kept; the one leaving it keeps its length and is
        // carried across its axis (each read in its own frame).
        var ductsAfter = Ducts(repository, model);
        // The stretched duct is the only one whose end has X above 1. Rounding to 6 decimals
        // absorbs floating-point noise.
        var stretched = Assert.Single(ductsAfter, axis => axis[^1].X.Value > 1);
        Assert.Equal((0, 3.7), (Math.Round(stretched[0].X.Value, 6), Math.Round(stretched[^1].X.Value, 6)));
        // The carried duct is matched by its end's Y above 1 in both snapshots. Its Y span is 2.7
        // and its start moved exactly 1 m, the elbow's displacement.
        var carried = Assert.Single(ductsAfter, axis => axis[^1].Y.Value > 1);
        var before = Assert.Single(ductsBefore, axis => axis[^1].Y.Value > 1);
        Assert.Equal((2.7, 1), (Math.Round(carried[^1].Y.Value - carried[0].Y.Value, 6), Math.Round(Distance(before[0], carried[0]), 6)));
        // The preview's copies are erased: the drawing holds what it held before the command.
        Assert.Equal(drawn, AddLeaderCadCommandTests.ModelSpace(GripAssociativeMoveSessionTests.Environment(application), document));
        // Close must report success, or the test fails.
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
    /// Picks the host's single nested instance whose product is the elbow; Single throws on none or
    /// several. The position is the translation of its space graphic transformation.
    /// </summary>
    private static (ProductInstanceId Id, Position3D Position) Elbow(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        var elbow = ((IReadOnlyProductInstanceComposition)host).NestedInstances.Single(instance => instance.Product.Id.ModelId == model.Elbow);
        return (elbow.Id, elbow.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation);
    }

    /// <summary>
    /// Every nested instance other than the elbow counts as a duct. Each becomes its axis
    /// interpolation points, the first point being the start and the last the end.
    /// </summary>
    private static Position3D[][] Ducts(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        return ((IReadOnlyProductInstanceComposition)host).NestedInstances.Where(instance => instance.Product.Id.ModelId != model.Elbow)
            .Select(instance => instance.GetPredefinedFacadeOrThrow<IAxis>().InterpolationPoints.ToArray()).ToArray();
    }

    /// <summary>
    /// Euclidean distance in metres.
    /// </summary>
    private static double Distance(Position3D from, Position3D to) =>
        Math.Sqrt(Math.Pow(to.X.Value - from.X.Value, 2) + Math.Pow(to.Y.Value - from.Y.Value, 2) + Math.Pow(to.Z.Value - from.Z.Value, 2));

    /// <summary>
    /// Sends the next-segment command with the given whitelist, the previous connection (null for
    /// the first), the duct product on a middle-centre axis from start to end, and an empty system
    /// and construction, waiting at most 30 s.
    /// </summary>
    private static Task<ICommandResult<IFallibleCommandOutput<InsertedTraceSegmentData>>> Insert(IConcurrentRepositoryCommandsClient client,
        ClosingTraceSegmentTests.Model model, ConstantSet<ModelId> allowed, TraceConnectionPointParameters? previous, Position3D start, Position3D end) =>
        client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View, JointElementProductsWhitelist.CreateAllowingGiven(allowed),
                previous, model.Duct, new TraceAxisPlacement(start, end, TraceAxisKind.MiddleCenter, null),
                new TraceSystemAndConstruction(ProductId.Empty, ProductInstanceId.Empty)))
            .WaitAsync(TimeSpan.FromSeconds(30));

    /// <summary>
    /// A point on the z = 0 plane, in metres.
    /// </summary>
    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
}
