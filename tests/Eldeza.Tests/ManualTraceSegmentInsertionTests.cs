/*
 * Tests run the trace placement calculator and the connection point provider against a project
 * opened in a StartedApplication rooted in a temporary folder unique to the test instance. Each
 * test starts its own application and project and resolves its services against that project.
 * Results are compared as tuples, so one assertion covers the start, the end and any extra field
 * at once. The helpers put every position and connection on the X axis in meters, so each point
 * reduces to one coordinate. Dispose deletes the folder after each test, because xUnit makes a new
 * instance of the class for every test.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Reactors.TraceFittings;
using Eldeza.Geometry.Axes;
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
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// The parts of the hand-routed trace (Eldeza.Editor.Pipe.Reactors's next segment handler, on Eldeza.ServerUtils's Trace/ calculators) that are in the build,
/// taken from a project opened in the started application: a segment's placement on the points given (moved onto the
/// outlet of the fitting it starts at, taken up whole by a fitting longer than it, refused with no length), and the
/// connection the next segment starts from (the inserted segment's end nearest the point given).
/// </summary>
public sealed class ManualTraceSegmentInsertionTests : IDisposable
{
    /// <summary>
    /// A new GUID in "N" format (32 hex digits, no dashes) gives each test instance its own folder
    /// under the temp path, so tests running in parallel do not share application data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_segment_from_no_connection_lies_on_the_given_points_unrolled_and_one_of_no_length_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Resolved against the opened project, as every service in this file is.
        var calculator = new Factory<IConcurrentTraceSegmentPlacementCalculator>().Create(project);
        // The axis runs 3 m along X from the origin. Kind and last argument stay the same in both
        // calls, so only the end point differs between them.
        var axis = new TraceAxisPlacement(At(0), At(3), TraceAxisKind.MiddleCenter, null);

        // With no previous connection (null), the placement is accepted exactly on the given
        // points.
        Assert.True(calculator.TryCalculatePlacement(Duct(1), axis, null, out var placement));
        // The `with` copy moves End onto Start, which gives a zero-length axis, and the calculator
        // returns false for it.
        Assert.False(calculator.TryCalculatePlacement(Duct(1), axis with { End = At(0) }, null, out _));

        Assert.NotNull(placement);
        // A segment with no preceding fitting gets Roll Zero, so it is not turned about its axis.
        Assert.Equal((At(0), At(3), TraceCenterAxisRoll.Zero),
            (placement.Value.AxisPlacement.Start, placement.Value.AxisPlacement.End, placement.Value.Roll));
    }

    [Fact]
    public async Task A_segment_after_a_fitting_starts_at_its_outlet_and_one_shorter_than_the_fitting_is_taken_up_by_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var calculator = new Factory<IConcurrentTraceSegmentPlacementCalculator>().Create(project);
        // The coupling's points are 0.3 m apart: the inlet faces -X at the origin and the outlet
        // faces +X at x=0.3, so the fitting spans x 0 to 0.3.
        var from = Point(At(0), -Vector3.XAxis);
        var to = Point(At(0.3), Vector3.XAxis);
        // The 0.3 m distance matches the spacing of the two points, and Angle.Pi is passed with
        // points that face opposite ways. TryCreate must succeed or the rest of the setup is
        // meaningless.
        Assert.True(AxialJointElement.TryCreate(new JointElement(default, Angle.Pi, from, to, Distance.CreateOrThrow(Meter.FromMeter(0.3))),
            null, At(0), At(0.3), out var coupling));
        // The previous connection is the coupling's joint at the origin facing +X, and its
        // placement vector spans 0 to 0.3 m on X. It is built in memory with
        // ProductInstanceId.Empty, so no repository product is involved.
        var afterCoupling = new TraceSegmentConnection(new ConnectionForJointElement(ProductInstanceId.Empty, Point(At(0), Vector3.XAxis)),
            new JointElementPlacement(coupling, SpaceVector.Zero, new SpaceVector(Meter.FromMeter(0.3), Meter.FromMeter(0), Meter.FromMeter(0))));

        // A 3 m request from x=0 after the coupling: the start is expected to move to x=0.3, the
        // outlet, which leaves 2.7 m of duct up to x=3.
        Assert.True(calculator.TryCalculatePlacement(Duct(1), new TraceAxisPlacement(At(0), At(3), TraceAxisKind.MiddleCenter, null),
            afterCoupling, out var placement));
        // A 0.25 m request ends inside the 0.3 m coupling. The call still returns true but yields
        // a null placement, because no duct is left to place.
        Assert.True(calculator.TryCalculatePlacement(Duct(1), new TraceAxisPlacement(At(0), At(0.25), TraceAxisKind.MiddleCenter, null),
            afterCoupling, out var absorbed));

        Assert.NotNull(placement);
        // StartTraceCenterPosition is nullable, so the expected value is cast to Position3D? to
        // make the tuple types match.
        Assert.Equal((At(0.3), At(3), (Position3D?)At(0.3)),
            (placement.Value.AxisPlacement.Start, placement.Value.AxisPlacement.End, placement.Value.AxisPlacement.StartTraceCenterPosition));
        Assert.Null(absorbed);
    }

    [Fact]
    public async Task The_next_segment_continues_from_the_inserted_segment_s_end_nearest_the_given_point()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId duct = default, host = default;
        // This first transaction builds a duct product with two connection components and also a
        // separate empty host product. The ids go into outer variables because the lambda runs
        // inside the transaction.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // Place adds a component that carries a graphic model and a connection point, then
            // instances it in the duct with a frame whose origin is point, X axis x, Y axis world
            // Y and Z axis z.
            void Place(Position3D point, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(point, x, Vector3.YAxis, z));
            }

            // The two ends face away from each other: at x=0 the Z axis points -X, and at x=3 it
            // points +X. Together they make a 3 m duct along X.
            Place(At(0), Vector3.ZAxis, -Vector3.XAxis);
            Place(At(3), -Vector3.ZAxis, Vector3.XAxis);
            product.AddFamilyOrThrow<ILinearVolume>();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            product.NewProductInstance(graphic);
            duct = product.Id;
            // The host is an empty product that later owns the inserted segment instance.
            host = access.NewProduct().Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The linear volume update runs as a client command. WaitAsync limits it to 30 seconds, so
        // a hung command fails the test with a TimeoutException instead of blocking it.
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(duct.ModelId))).WaitAsync(TimeSpan.FromSeconds(30));
        // Any error output fails the test through Assert.Fail, and a success is expected to carry
        // an EmptyOutput.
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        var provider = new Factory<IConcurrentTraceConnectionPointProvider>().Create(project);
        TraceConnectionPointParameters? continued = null;
        ProductInstanceId inserted = default;

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(host.ModelId, out var hostProduct));
            Assert.True(access.TryGetProduct(duct.ModelId, out var ductProduct));
            // The duct's instance in the host is the inserted segment whose ends the provider
            // inspects.
            var segment = hostProduct.NewProductInstance(ductProduct);
            inserted = segment.Id;
            // The point x=2.9 is 0.1 m from the end at x=3 and 2.9 m from the start at x=0, so the
            // end at x=3 is nearest and the next segment continues from it.
            Assert.True(provider.TryGetFromLinearSegment(segment, TraceAxisKind.MiddleCenter, At(2.9), access.ReadAccess, out continued));
        }, TransactionDescription.AddingProduct));

        var connection = continued?.ConnectionForJointElement;
        Assert.NotNull(connection);
        // The connection belongs to the inserted instance, sits at x=3 and is movable.
        Assert.Equal((inserted, At(3), true), (connection.TraceId, connection.ConnectionPoint.Position, connection.MovableConnection));
        // Distances are compared within Distance.Epsilon: 3 m to the trace's beginning and zero to
        // its end, because the connection sits at the far end of the 3 m segment.
        Assert.True(connection.DistanceToBeginTrace.Equals(Distance.CreateOrThrow(Meter.FromMeter(3)), Distance.Epsilon));
        Assert.True(connection.DistanceToEndTrace.Equals(Distance.Zero, Distance.Epsilon));
    }

    /// <summary>
    /// Every position in this file lies on the X axis, in meters.
    /// </summary>
    private static Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    /// <summary>
    /// A round connection point of 0.2 m at <paramref name="position"/>, facing <paramref name="direction"/> (along X).
    /// </summary>
    private static ConnectionPointParameters Point(Position3D position, Vector3 direction)
    {
        var size = Length.CreateOrThrow(Meter.FromMeter(0.2));
        // X = Y × direction; for direction +X this is Y×X = -Z. The frame stays right-handed with
        // Z along the direction, and equal width and height make the ellipse round.
        return new ConnectionPointParameters(new TransformationMatrix(position, Vector3.YAxis.CrossProduct(direction), Vector3.YAxis, direction),
            PipeProfileType.Ellipse, size, size, 0);
    }

    /// <summary>
    /// A trace product's geometry: a straight duct of <paramref name="length"/> along X from the origin.
    /// </summary>
    private static TraceGeometry Duct(double length) =>
        new(At(0), At(length), Point(At(0), -Vector3.XAxis), Point(At(length), Vector3.XAxis));

    public void Dispose()
    {
        // The folder is deleted only if something created it during the test.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
