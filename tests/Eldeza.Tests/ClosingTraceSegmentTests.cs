/*
 * Drives hand-routed trace commands end to end. Each test starts an application on its own
 * temporary data folder, opens a project there, and seeds it through Seed with a host and its
 * view, a duct product and an elbow product. A first segment from (0,0) to (3,0) is inserted
 * through the command client. Its returned connection, freeEnd at (3,0), is where every closing
 * segment in these tests ends. The tests then ask for closing connections, try a closing segment
 * too short for the elbow, and insert a straight closing segment whose merged trace is read back
 * from the repository.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Editor.Pipe.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// The end of a hand-routed trace, through the command bus of a project opened in the started application, as
/// Eldeza.CadManualTraceRouting.Commands's <c>ELDEZA_ADDTRACE</c> sends it: the closing segment's connections asked for a segment ending on an inserted
/// segment's free end (going straight on it meets it directly, turning there only through the whitelisted elbow); a closing
/// segment that the elbow at its start would take up whole is refused as too short; one going straight on onto the free
/// end is joined to it and merged into it.
/// </summary>
public sealed class ClosingTraceSegmentTests : IDisposable
{
    /// <summary>
    /// Empty product and instance ids, passed as the trace system and construction to every insert
    /// command here.
    /// </summary>
    private static readonly TraceSystemAndConstruction NoSystem = new(ProductId.Empty, ProductInstanceId.Empty);

    /// <summary>
    /// Each test instance gets its own folder. xUnit builds a new instance per test, and the
    /// 32-digit "N" form of a fresh Guid keeps concurrent runs from sharing project files.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_closing_segment_ending_on_an_inserted_segment_s_free_end_meets_it_directly_going_straight_on_and_through_the_elbow_turning()
    {
        // The project is declared after the application, so the project is disposed first and the
        // application that opened it is disposed last.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (_, client, model) = await Seed(project);
        // Only the seeded elbow may be offered or used as a joint element between segments.
        var elbow = JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet.Create(model.Elbow));
        // The first segment runs 3 m along X from (0,0) to (3,0). Its connection at (3,0) is the
        // free end that every closing request below must end on.
        var freeEnd = Output(await client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View, elbow, null,
            model.Duct, new TraceAxisPlacement(At(0, 0), At(3, 0), TraceAxisKind.MiddleCenter, null), NoSystem))).InsertedTraceConnection;

        // The axis from (6,0) to (3,0) lies on the X line of the first segment and arrives at
        // (3,0) from the far side, so it continues the segment with no turn.
        var straight = Output(await client.ExecuteCommandAsync(new GetClosingTraceSegmentConnectionsCommand(model.Duct,
            new TraceAxisPlacement(At(6, 0), At(3, 0), TraceAxisKind.MiddleCenter, null), null!, freeEnd, elbow)));
        // The axis from (3,3) to (3,0) runs along Y and reaches the free end at a right angle, so
        // joining it needs a turn.
        var turning = Output(await client.ExecuteCommandAsync(new GetClosingTraceSegmentConnectionsCommand(model.Duct,
            new TraceAxisPlacement(At(3, 3), At(3, 0), TraceAxisKind.MiddleCenter, null), null!, freeEnd, elbow)));

        // The straight case joins without a joint element. The turning case can't join directly,
        // and the whitelisted elbow must be among the joint elements it proposes.
        Assert.True(straight.CanConnectDirectly);
        Assert.False(turning.CanConnectDirectly);
        Assert.True(turning.JointElementIds.Contains(model.Elbow));
    }

    [Fact]
    public async Task A_closing_segment_the_elbow_at_its_start_takes_up_whole_is_refused_as_too_short()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (_, client, model) = await Seed(project);
        // The elbow is allowed again, because the turn from X to Y at (3,0) is what would place it
        // at the closing segment's start.
        var elbow = JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet.Create(model.Elbow));
        var freeEnd = Output(await client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View, elbow, null,
            model.Duct, new TraceAxisPlacement(At(0, 0), At(3, 0), TraceAxisKind.MiddleCenter, null), NoSystem))).InsertedTraceConnection;

        // The closing axis is only 0.1 m long, from (3,0) to (3,0.1). The elbow seeded in Seed has
        // 0.3 m legs, so the elbow alone exceeds the segment's length.
        var result = await client.ExecuteCommandAsync(new InsertClosingTraceSegmentCommand(model.Host, model.View, elbow, freeEnd,
            new TraceConnectionPointParameters(At(3, 0.1)), model.Duct,
            new TraceAxisPlacement(At(3, 0), At(3, 0.1), TraceAxisKind.MiddleCenter, null), NoSystem, null));

        // A refused insert makes TryGetFallibleCommandOutput return false and hand out its errors.
        // Exactly one error, the too-short message, is expected.
        Assert.False(result.TryGetFallibleCommandOutput(out var errors, out _));
        Assert.Equal(new[] { Strings.CanNotCloseTooShortTraceSegment }, errors);
    }

    [Fact]
    public async Task A_closing_segment_going_straight_on_onto_an_inserted_segment_s_free_end_is_joined_and_merged_with_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await Seed(project);
        // The whitelist is empty, so no joint element may be used. The straight join below needs
        // none.
        var none = JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet<ModelId>.Empty);
        var freeEnd = Output(await client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View, none, null,
            model.Duct, new TraceAxisPlacement(At(0, 0), At(3, 0), TraceAxisKind.MiddleCenter, null), NoSystem))).InsertedTraceConnection;

        // The closing axis (6,0)→(3,0) ends on freeEnd, going straight on from the first segment.
        var result = await client.ExecuteCommandAsync(new InsertClosingTraceSegmentCommand(model.Host, model.View, none, null, freeEnd,
            model.Duct, new TraceAxisPlacement(At(6, 0), At(3, 0), TraceAxisKind.MiddleCenter, null), NoSystem, null));

        // The errors are joined into the failure message, so a refused insert shows why it failed.
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        // Assert.Single requires the host to hold one nested instance. If the two segments had
        // stayed apart, there would be two.
        var trace = Assert.Single(((IReadOnlyProductInstanceComposition)host).NestedInstances);
        // The axis points are local to the trace. The trace's transformation maps its first and
        // last points into host coordinates.
        var points = trace.GetPredefinedFacadeOrThrow<IAxis>().InterpolationPoints;
        var transformation = trace.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
        // The merged trace should span from the first segment's start (0,0) to the closing
        // segment's far end (6,0), which is 6 m along X.
        var (begin, end) = (transformation.Transform(points[0]), transformation.Transform(points[^1]));
        // Transformed coordinates are compared within the meter epsilon rather than exactly.
        var tolerance = Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon;
        Assert.True(begin.Equals(At(0, 0), tolerance) && end.Equals(At(6, 0), tolerance), $"{begin} {end}");
    }

    /// <summary>
    /// A host with a view, a round duct product (a linear volume between its two connection points, along X, updated by
    /// Eldeza.Ventilation.CommandHandlers's handler; the points stand on the ends of the duct's axis, so they follow the axis each segment is given) and
    /// an elbow of 0.3 m legs turning from X to Y.
    /// </summary>
    internal static async Task<(IConcurrentRepository, IConcurrentRepositoryCommandsClient, Model)> Seed(IAsyncNestedLifetime project)
    {
        // The repository and the command client are both resolved from the opened project's
        // lifetime.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The transaction lambda assigns this. It stays default only if the lambda never runs, and
        // the surrounding Assert.True catches a failed transaction.
        Model model = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // Makes a component product with graphic model and connection point families,
            // instances it inside owner, and returns the instance's graphic family so the caller
            // can place it.
            ProductInstancePredefinedFamily<ISpaceGraphicModel> NewPoint(IProduct owner)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                return owner.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
            }

            // Places a point with frame X axis x, Z axis z, and Y = z × x. For the elbow's first
            // point, x = Y and z = −X, so Y = (−X) × Y = −Z.
            void Point(IProduct owner, Position3D at, Vector3 x, Vector3 z) => NewPoint(owner).EditableFacade()
                .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(at, x, z.CrossProduct(x), z));

            var host = access.NewProduct();
            host.AddFamilyOrThrow<ISpaceGraphicModel>();
            var duct = access.NewProduct();
            var axis = duct.AddFamilyOrThrow<IAxis>();
            // The duct's default axis is linear, 3 m from (0,0) to (3,0). Inserted segments give
            // it their own placement.
            axis.EditableFacade().SetProperty(a => a.TraceSegmentInterpolation, TraceSegmentInterpolation.Linear)
                .SetProperty(a => a.InterpolationPoints, new[] { At(0, 0), At(3, 0) });
            // The duct's ends stand on its axis' ends wherever the axis is placed, facing out along it: the frame on the
            // axis (X along it) turned a quarter about its Y (Asin(1.0)), back at the start and forth at the end.
            NewPoint(duct).EditableFacade().SetFormulaValue(graphic => graphic.Transformation, axis.AsPresence(), a =>
                $"PositionOnAxis({a.TraceSegmentInterpolation}, {a.InterpolationPoints}, Meter(0.0)) * TransformationFromRotation(Asin(0.0), Asin(-1.0), Asin(0.0))");
            // The end point sits at the axis length minus EndOffset, while the start point sits at
            // 0 m. Both formulas read the axis, so the points move whenever an inserted segment
            // replaces the axis.
            NewPoint(duct).EditableFacade().SetFormulaValue(graphic => graphic.Transformation, axis.AsPresence(), a =>
                $"PositionOnAxis({a.TraceSegmentInterpolation}, {a.InterpolationPoints}, AxisLength({a.TraceSegmentInterpolation}, {a.InterpolationPoints}) - {a.EndOffset}) * TransformationFromRotation(Asin(0.0), Asin(1.0), Asin(0.0))");
            // The linear volume family and the nested parametric graphic instance are what
            // UpdateLinearVolumeCommand builds the duct's volume on.
            duct.AddFamilyOrThrow<ILinearVolume>();
            duct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            duct.NewProductInstance(graphic);
            var elbow = access.NewProduct();
            elbow.AddFamilyOrThrow<ISpaceGraphicModel>();
            // The elbow's ends are 0.3 m apart on each of X and Y: one at the origin with Z along
            // −X, and one at (0.3,0.3) with Z along Y.
            Point(elbow, At(0, 0), Vector3.YAxis, -Vector3.XAxis);
            Point(elbow, At(0.3, 0.3), Vector3.XAxis, Vector3.YAxis);
            // The view is created on the host inside the same transaction. Only ids leave the
            // lambda.
            model = new Model(host.Id.ModelId, host.NewView<IProductSpaceDwgView>().Id, duct.Id.ModelId, elbow.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        // The 30-second WaitAsync makes a hung update throw TimeoutException instead of stalling
        // the test run.
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(model.Duct))).WaitAsync(TimeSpan.FromSeconds(30));
        // Any command error fails the test with that error's text.
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        return (repository, client, model);
    }

    /// <summary>
    /// Builds a point in the XY plane at z = 0, with both coordinates in meters.
    /// </summary>
    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    /// <summary>
    /// The ids Seed hands each test: the host, its view, the duct product and the elbow product.
    /// </summary>
    internal readonly record struct Model(ModelId Host, ViewId View, ModelId Duct, ModelId Elbow);

    public void Dispose()
    {
        // The folder exists only if a project was written, so this check avoids deleting a path
        // that was never created.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
