using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ServerUtils's trace adjustment in a project opened in the started application, on a straight segment of 3 m along X as
/// Eldeza.Editor.Pipe.Reactors's linear segment inserter places it (its axis on the points given): an end moved along the trace's direction
/// lengthens or shortens it, the begin as well as the end; a trace split for an incut leaves a gap of the trunk
/// length from the connection point moved by the offset, the trace before it and a clone after it; the reset puts
/// the axis at the trace's origin and the trace where it was.
/// </summary>
public sealed class TraceAdjustmentTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_trace_s_end_moved_along_its_direction_changes_its_length_at_that_end()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var adjuster = new Factory<IConcurrentTraceAdjuster>().Create(project);
        var (_, trace) = InsertSegment(repository, At(0), At(3));

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductInstance(trace, out var instance));
            adjuster.MoveTraceEnd(instance, Vector3.XAxis, Along(-1));
            adjuster.MoveTraceEnd(instance, -Vector3.XAxis, Along(0.5));
        }, TransactionDescription.Default));

        Assert.Equal((At(0.5), At(2)), Ends(repository, trace));
    }

    [Fact]
    public async Task A_trace_split_for_an_incut_leaves_the_gap_of_the_trunk_length_at_the_offset()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var adjuster = new Factory<IConcurrentTraceAdjuster>().Create(project);
        var (view, trace) = InsertSegment(repository, At(0), At(3));
        var incut = new TransformationMatrix(At(1.5), Vector3.XAxis, Vector3.ZAxis, -Vector3.YAxis);
        var size = Length.CreateOrThrow(Meter.FromMeter(0.2));
        var point = new ConnectionPointParameters(incut, PipeProfileType.Ellipse, size, size, 0);
        var connection = new ConnectionForJointElement(trace, point, point, Distance.CreateOrThrow(Meter.FromMeter(1.5)),
            Distance.CreateOrThrow(Meter.FromMeter(1.5)), null, true);
        ProductInstanceId clone = default;

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductView(view, out var productView));
            Assert.True(access.TryGetProduct(view.ModelId, out var host));
            Assert.True(adjuster.TrySplitTraceForIncut(new TargetProductInfo(host, productView), connection, Along(-0.1),
                Distance.CreateOrThrow(Meter.FromMeter(0.4)), access));
            clone = ((IReadOnlyProductInstanceComposition)host).NestedInstances.Single(instance => instance.Id != trace).Id;
        }, TransactionDescription.Default));

        Assert.Equal((At(0), At(1.4)), Ends(repository, trace));
        Assert.Equal((At(1.8), At(3)), Ends(repository, clone));
    }

    [Fact]
    public async Task The_reset_puts_the_trace_s_axis_at_its_origin_and_leaves_the_trace_where_it_was()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var resetter = new Factory<IConcurrentTraceAxisResetter>().Create(project);
        var (_, trace) = InsertSegment(repository, At(1), At(3));

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductInstance(trace, out var instance));
            resetter.ResetTraceAxisToZero(instance);
        }, TransactionDescription.Default));

        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProductInstance(trace, out var reset));
        Assert.Equal(Position3D.Zero, reset.GetPredefinedFacadeOrThrow<IAxis>().InterpolationPoints[0]);
        Assert.Equal((At(1), At(3)), Ends(repository, trace));
    }

    /// <summary>
    /// A trace product (a repeater's axis and graphic model) placed in a host product with a view, its axis from
    /// <paramref name="start"/> to <paramref name="end"/>.
    /// </summary>
    private static (ViewId View, ProductInstanceId Trace) InsertSegment(IConcurrentRepository repository, Position3D start, Position3D end)
    {
        (ViewId, ProductInstanceId) inserted = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var host = access.NewProduct();
            var view = host.NewView<IProductSpaceDwgView>();
            var traceProduct = access.NewProduct();
            traceProduct.AddFamilyOrThrow<IAxis>();
            traceProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var trace = host.NewProductInstance(traceProduct);
            trace.GetPredefinedFamilyOrThrow<IAxis>().EditableFacade().SetProperty(axis => axis.InterpolationPoints, new[] { start, end });
            inserted = (view.Id, trace.Id);
        }, TransactionDescription.AddingProduct));
        return inserted;
    }

    /// <summary>
    /// The trace's axis ends in the space it is placed in.
    /// </summary>
    private static (Position3D, Position3D) Ends(IConcurrentRepository repository, ProductInstanceId trace)
    {
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProductInstance(trace, out var instance));
        var points = instance.GetPredefinedFacadeOrThrow<IAxis>().InterpolationPoints;
        var transformation = instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
        return (Round(transformation.Transform(points[0])), Round(transformation.Transform(points[^1])));
    }

    private static Position3D Round(Position3D point) => new(Meter.FromMeter(Math.Round(Meter.ValueInMeter(point.X), 9)),
        Meter.FromMeter(Math.Round(Meter.ValueInMeter(point.Y), 9)), Meter.FromMeter(Math.Round(Meter.ValueInMeter(point.Z), 9)));

    private static Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    private static SpaceVector Along(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
