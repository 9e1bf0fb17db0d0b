using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Reactors.TraceFittings;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ServerUtils.Trace;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// The plan of a hand-routed trace's next segment (Eldeza.ServerUtils's insertion plan calculator, on its connection calculator, the
/// connections provider and the joint element candidates of the project's products), asked of a project opened in the
/// started application, after a duct segment from 0 to 3 m along X: a segment going straight on from the segment's end
/// joins it directly; one turning there is joined through the elbow the whitelist allows, the segment's end pulled
/// back and the new segment starting at the elbow's outlet; with a whitelist allowing none it is refused. Points join
/// directly when they face each other at one place, their sides turned as their sections allow unless the new segment
/// may turn about its axis.
/// </summary>
public sealed class TraceSegmentInsertionPlanTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_segment_going_straight_on_from_the_inserted_segment_s_end_joins_it_directly()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (duct, _) = await AddDuctAndElbow(project);

        var plan = PlanAfterInsertedSegment(project, duct, At(5, 0), JointElementProductsWhitelist.CreateAllowingAll());

        Assert.NotNull(plan);
        var connection = plan.Value.ConnectionToPreviousTrace;
        Assert.NotNull(connection);
        Assert.Null(connection.Value.JointElementPlacement);
        Assert.Equal(At(3, 0), connection.Value.DirectConnection?.ConnectionPoint.Position);
        Assert.Equal(At(3, 0), plan.Value.Placement?.AxisPlacement.Start);
    }

    [Fact]
    public async Task A_turning_segment_is_joined_through_the_allowed_elbow_and_refused_when_the_whitelist_allows_none()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (duct, elbow) = await AddDuctAndElbow(project);

        var plan = PlanAfterInsertedSegment(project, duct, At(3, 2),
            JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet.Create(elbow.ModelId)));
        var refused = PlanAfterInsertedSegment(project, duct, At(3, 2),
            JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet<ModelId>.Empty));

        Assert.Null(refused);
        var fitting = plan?.ConnectionToPreviousTrace?.JointElementPlacement;
        Assert.NotNull(fitting);
        Assert.Equal(elbow, fitting.Value.JointElement.ProductId);
        // The elbow's outlet lies 0.3 m across its inlet: the segment's end is pulled back by 0.3 m so that the outlet
        // comes onto the new segment's axis, which starts there.
        Assert.True(fitting.Value.OffsetForVictimTrace.Equals(new SpaceVector(Meter.FromMeter(-0.3), Meter.FromMeter(0),
            Meter.FromMeter(0)), Meter.FromMeter(1e-6)));
        Assert.True(plan?.Placement?.AxisPlacement.Start.Equals(At(3, 0.3), Meter.FromMeter(1e-6)) == true);
    }

    [Fact]
    public void Points_are_connected_facing_each_other_at_one_place_with_sides_turned_as_allowed_unless_the_second_may_turn()
    {
        // Rectangular 0.4 x 0.2 m sections: their sides may meet only unturned or turned half round.
        ConnectionPointParameters Rectangle(double x, Vector3 side, Vector3 direction) => new(
            new TransformationMatrix(At(x, 0), side, direction.CrossProduct(side), direction), PipeProfileType.Rect,
            Length.CreateOrThrow(Meter.FromMeter(0.4)), Length.CreateOrThrow(Meter.FromMeter(0.2)), 0);
        var end = Rectangle(3, Vector3.YAxis, Vector3.XAxis);
        var facing = Rectangle(3, -Vector3.YAxis, -Vector3.XAxis);
        var quarterTurned = Rectangle(3, Vector3.ZAxis, -Vector3.XAxis);

        Assert.True(Geometry.ConnectionPointsHelper.ArePointsConnected(in end, in facing));
        Assert.False(Geometry.ConnectionPointsHelper.ArePointsConnected(in end, in quarterTurned));
        Assert.True(Geometry.ConnectionPointsHelper.ArePointsConnected(in end, in quarterTurned, canRotateSecond: true));
        Assert.False(Geometry.ConnectionPointsHelper.ArePointsConnected(in end, Rectangle(3.1, -Vector3.YAxis, -Vector3.XAxis), true));
        Assert.False(Geometry.ConnectionPointsHelper.ArePointsConnected(in end, Rectangle(3, Vector3.YAxis, Vector3.XAxis), true));
    }

    /// <summary>
    /// The plan of a segment from the end at 3 m of a duct segment (inserted from 0 to 3 m along X) to
    /// <paramref name="end"/>, as the next segment handler asks it: null when refused.
    /// </summary>
    private static TraceSegmentInsertionPlan? PlanAfterInsertedSegment(IAsyncNestedLifetime project, ProductId duct, Position3D end,
        JointElementProductsWhitelist whitelist)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var connectionPointProvider = new Factory<IConcurrentTraceConnectionPointProvider>().Create(project);
        var calculator = new Factory<IConcurrentTraceSegmentInsertionPlanCalculator>().Create(project);
        TraceSegmentInsertionPlan? result = null;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var host = access.NewProduct();
            Assert.True(access.TryGetProduct(duct.ModelId, out var ductProduct));
            var segment = host.NewProductInstance(ductProduct);
            Assert.True(connectionPointProvider.TryGetFromLinearSegment(segment, TraceAxisKind.MiddleCenter, At(2.9, 0),
                access.ReadAccess, out var previous));
            if (calculator.TryPlanSegmentInsertion(access.ReadAccess, duct.ModelId,
                    new TraceAxisPlacement(At(3, 0), end, TraceAxisKind.MiddleCenter, null), previous, whitelist, out var plan))
            {
                result = plan;
            }
        }, TransactionDescription.AddingProduct));
        return result;
    }

    /// <summary>
    /// A duct product (a linear volume between its connection points at 0 and 3 m along X, updated by Eldeza.Ventilation.CommandHandlers's handler)
    /// and an elbow product (its inlet at the origin facing -X, its outlet at (0.3, 0.3) facing +Y).
    /// </summary>
    private static async Task<(ProductId Duct, ProductId Elbow)> AddDuctAndElbow(IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId duct = default, elbow = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            void Point(IProduct product, Position3D at, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(at, x, z.CrossProduct(x), z));
            }

            var ductProduct = access.NewProduct();
            Point(ductProduct, At(0, 0), Vector3.ZAxis, -Vector3.XAxis);
            Point(ductProduct, At(3, 0), -Vector3.ZAxis, Vector3.XAxis);
            ductProduct.AddFamilyOrThrow<ILinearVolume>();
            ductProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            ductProduct.NewProductInstance(graphic);
            duct = ductProduct.Id;
            var elbowProduct = access.NewProduct();
            Point(elbowProduct, At(0, 0), Vector3.YAxis, -Vector3.XAxis);
            Point(elbowProduct, At(0.3, 0.3), Vector3.XAxis, Vector3.YAxis);
            elbow = elbowProduct.Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(duct.ModelId)))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        return (duct, elbow);
    }

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
