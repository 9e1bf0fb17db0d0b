/*
 * Checks the relocation command against two connections. A 3 m duct with two connection points, a
 * linear volume, a parametric graphic and one surface incut point is built and updated through the
 * commands client. It is then wrapped in a repeater whose axis runs straight along X from 0 to 3
 * m. The begin connection of the repeater's instance and that of a plain duct instance are each
 * sent with a preserved distance of 0.25 m. The repeater's connection must come back at z = 1.25 m
 * facing as sent, and the duct's must come back unchanged.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Repeater;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RouteTrace;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// The command Eldeza.AutomaticTraceRouting.Implementation's automatic routing sends for each terminal connection, answered by Eldeza.Editor.Pipe.Reactors's handler through the
/// command bus: a connection at the end of a top-level repeater is moved along the repeater's axis by Eldeza.ServerUtils's relocator
/// to the nearest surface incut point, short of it by the preserved distance, facing as before; a connection on an
/// element that is no repeater comes back as it was sent.
/// </summary>
public sealed class RepeaterEndpointRelocationTests : IDisposable
{
    /// <summary>
    /// A fresh temporary folder for each test class instance, removed on Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_repeater_endpoint_is_relocated_to_its_nearest_boundary_and_a_plain_element_s_connection_is_not()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var descriptions = new Factory<IConcurrentTraceDescriptionProvider>().Create(project);
        // The ids are set inside the transaction lambdas and read after them.
        ProductInstanceId repeaterId = default, ductId = default;
        ProductId ductProduct = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // A 3 m duct (connection points at 0 and 3 m), repeated once by a repeater made as Eldeza.Repeater makes them.
            var duct = access.NewProduct();
            // Adds one connection point to the duct: a component product with graphic and
            // connection point families, instanced in the duct and placed by a transformation at
            // the point with the given x and z axes and Y as its y axis.
            void Place(Position3D point, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                duct.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(point, x, Vector3.YAxis, z));
            }

            // The two ends face opposite ways along X: the z axis is -X at 0 m and +X at 3 m, so
            // the duct spans 3 m between them.
            Place(At(0), Vector3.ZAxis, -Vector3.XAxis);
            Place(At(3), -Vector3.ZAxis, Vector3.XAxis);
            // The duct carries the linear volume family, a space graphic model and an instance of
            // a parametric graphic product; the linear volume update below runs on this product.
            duct.AddFamilyOrThrow<ILinearVolume>();
            duct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            duct.NewProductInstance(graphic);
            // A single surface incut point at (0, 0, 1 m), the boundary the repeater's endpoint is
            // expected to move to.
            duct.AddFamilyOrThrow<ITraceSurfaceIncutPoints>().EditableFacade()
                .SetProperty(incut => incut.Points, new SurfaceIncutPoints(ConstantList.Create(new IncutPoint(default, new Position3D(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(1))))));
            (ductProduct, ductId) = (duct.Id, access.NewProduct().NewProductInstance(duct).Id);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The linear volume update runs through the commands client before the repeater is made;
        // the wait is bounded at 30 s, and a failed command fails the test with its error text.
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(ductProduct.ModelId))).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        var repeaters = new Factory<IRepeaterProvider>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(ductProduct.ModelId, out var duct));
            // The repeater is made from the duct, and its axis is then set straight from 0 to 3 m
            // along X by linear interpolation.
            var repeater = repeaters.CreateRepeater(access, duct, false);
            repeater.GetPredefinedFamilyOrThrow<IAxis>().EditableFacade()
                .SetProperty(axis => axis.TraceSegmentInterpolation, TraceSegmentInterpolation.Linear)
                .SetProperty(axis => axis.InterpolationPoints, new[] { At(0), At(3) });
            // The repeater is instanced in a new product, and that instance's id is the one whose
            // connection is sent.
            repeaterId = access.NewProduct().NewProductInstance(repeater).Id;
        }, TransactionDescription.AddingProduct));
        // Builds the connection as the routing would send it: the instance id with the begin
        // connection point of its trace geometry, read through a separate read connection.
        ConnectionForJointElement AtBegin(ProductInstanceId id)
        {
            using var read = repository.ReadConnection(false);
            Assert.True(read.TryGetProductInstance(id, out var instance));
            Assert.True(descriptions.TryGetTraceInstanceDescription(instance, read, out var description));
            return new ConnectionForJointElement(id, description.Geometry.BeginConnectionPoint);
        }

        var (onRepeater, onDuct) = (AtBegin(repeaterId), AtBegin(ductId));
        // Both commands use the same preserved distance of 0.25 m.
        var preserved = Length.CreateOrThrow(Meter.FromMeter(0.25));

        var relocated = await Send(client, onRepeater, preserved);
        // The plain duct's connection is sent with the same distance, so any change to it would
        // come from the command and not from its input.
        var unchanged = await Send(client, onDuct, preserved);

        // The repeated copy's connection points lie on Z, from z = 3 m (the begin, facing +Z) to z = 0; the begin moves
        // down to the surface incut point at z = 1 m, stopping 0.25 m short of it.
        var expected = new Position3D(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(1.25));
        // Positions are compared within the meter epsilon, and the failure message shows the
        // position that came back.
        Assert.True(expected.Equals(relocated.ConnectionPoint.Position, Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon), relocated.ConnectionPoint.Position.ToString());
        // The direction must stay codirectional with the one sent, within 1e-5.
        Assert.True(relocated.ConnectionPoint.Direction.IsCodirectional(onRepeater.ConnectionPoint.Direction, 1e-5));
        // The plain element's connection must match the one sent exactly.
        Assert.Equal(onDuct.ConnectionPoint, unchanged.ConnectionPoint);
    }

    /// <summary>
    /// Sends the relocation command and returns the connection in its answer, failing the test when
    /// there is no output or no data, or after 30 s.
    /// </summary>
    private static async Task<ConnectionForJointElement> Send(IConcurrentRepositoryCommandsClient client, ConnectionForJointElement connection, Length preserved)
    {
        var result = await client.ExecuteCommandAsync(new GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand(connection, preserved))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(result.TryGetOutput(out var output));
        Assert.True(output.TryGetData(out var answered, out _));
        return answered;
    }

    /// <summary>
    /// A point on the X axis, x metres from the origin.
    /// </summary>
    private static Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
