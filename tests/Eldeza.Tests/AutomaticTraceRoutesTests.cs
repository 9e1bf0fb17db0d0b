/*
 * Checks the automatic route search and the route length calculation against small catalogs built
 * by hand, each test inside a project lifetime created under the started application's lifetime
 * with the project configuration and its location registered as instances. The first test gives
 * the routes provider a catalog of one 0.2 m duct and one quarter-turn elbow and asks for routes
 * between two fixed connections, once with a matching end size and once with a 0.3 m end. The
 * second test builds a route from a straight and the elbow and checks the sum the length
 * calculator gives for it.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.AutomaticTraceRouting;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Geometry.Axes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.AutomaticTraceRouting.Implementation: automatic routes between two connections from the routes provider a project lifetime of the started application hands out.
/// </summary>
public sealed class AutomaticTraceRoutesTests : IDisposable
{
    /// <summary>
    /// Unit axes from which Round builds the frames of the connections.
    /// </summary>
    private static readonly Vector3 X = new(1, 0, 0), Y = new(0, 1, 0), Z = new(0, 0, 1);
    /// <summary>
    /// xUnit makes one class instance per test, so each test gets its own fresh folder name, which
    /// Dispose removes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Builds a round connection: a frame at (px, py, 0) with the three given axes, and an ellipse
    /// profile whose width and height both equal the diameter.
    /// </summary>
    private static ConnectionPointParameters Round(double diameter, Vector3 x, Vector3 y, Vector3 z, double px, double py)
    {
        var size = Length.CreateOrThrow(Meter.FromMeter(diameter));
        return new(new TransformationMatrix(new Position3D(Meter.FromMeter(px), Meter.FromMeter(py), Meter.FromMeter(0)), x, y, z),
            PipeProfileType.Ellipse, size, size, 0);
    }

    /// <summary>
    /// Two fresh GUIDs, so each call gives a distinct product id.
    /// </summary>
    private static ProductId NewId() => new(new(new(Guid.NewGuid()), new(Guid.NewGuid())));

    [Fact]
    public async Task A_route_goes_straight_round_an_elbow_and_straight_on_and_none_reaches_a_connection_of_another_size()
    {
        using var application = new StartedApplication(_dataFolder);
        // The folder is made before the project lifetime is created, since that lifetime takes it
        // as its location.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var (ductId, elbowId) = (NewId(), NewId());
        // The elbow's two connections lie at (0, 0) and (0.3, 0.3), so it adds 0.3 m in x and 0.3
        // m in y.
        var elbow = new JointElement(elbowId, Angle.HalfPi, Round(0.2, Z, Y, -X, 0, 0), Round(0.2, X, -Z, Y, 0.3, 0.3), Distance.Zero);
        var joints = ConstantDictionary.CreateBuilder<ProductId, JointElementInfo>();
        joints.Add(elbowId, new JointElementInfo(null!, new JointElementProduct(elbowId, JointElementType.Elbow), new[] { elbow }));
        var ducts = ConstantDictionary.CreateBuilder<ProductId, TraceInfo>();
        ducts.Add(ductId, new TraceInfo(null!, new TraceProductDescription(ductId, new TraceGeometry(default, default,
            Round(0.2, Z, Y, -X, 0, 0), Round(0.2, -Z, Y, X, 1, 0)))));
        var routeTraceInfo = new RouteTraceInfo(ductId, new JointElementsCatalog(joints.MoveToConstant()),
            new TraceProductsInfo(new TracesCatalog(ducts.MoveToConstant()), Array.Empty<ProductId>()), null!, null!, null!);
        var provider = new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutesProvider>().Create(project, routeTraceInfo);
        var start = new ConnectionForJointElement(default, Round(0.2, -Z, Y, X, 0, 0));

        // Routes run from the start at the origin to an end at (2, 2), and the elbow is the only
        // joint element allowed; only the end's diameter varies.
        Task<ConstantList<AutomaticTraceRoute>> Routes(double endDiameter) => provider.ProvideRoutesAsync(
            new AutomaticTraceRouteTerminalConnections(start, new ConnectionForJointElement(default, Round(endDiameter, Z, -X, -Y, 2, 2))),
            new AutomaticTraceRoutesParameters(1, null), RoutedProductFilter.AnyProductAllowed, ConstantSet.Create(elbowId), CancellationToken.None);
        var routes = await Routes(0.2);
        Assert.Equal(1, routes.Count);
        var route = routes[0];

        // Worked case: a 1.7 m straight, then the elbow adding 0.3 m in x and in y, then another
        // 1.7 m straight; 1.7 + 0.3 = 2 in x and 0.3 + 1.7 = 2 in y reach (2, 2), so the last
        // straight begins at (2, 0.3).
        Assert.Equal(3, route.Elements.Count);
        Assert.True(route.Elements[0].TryGetStraightElement(out var first));
        Assert.True(route.Elements[2].TryGetStraightElement(out var last));
        Assert.Equal(1.7, Meter.ValueInMeter(first.Length.Meter), 6);
        Assert.Equal(1.7, Meter.ValueInMeter(last.Length.Meter), 6);
        Assert.True(route.Elements[1].TryGetJointElement(out _));
        Assert.True(last.BeginConnectionPoint.Position.DistanceTo(Round(0.2, X, Y, Z, 2, 0.3).Position).Equals(Distance.Zero, Distance.Epsilon));
        // With a 0.3 m end, neither the duct nor the elbow (both 0.2 m) fits the end's size, so no
        // route is found.
        Assert.True((await Routes(0.3)).IsEmpty);
    }

    [Fact]
    public async Task A_route_is_as_long_as_its_straight_elements_and_its_joint_elements_from_connection_to_connection()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var elbow = new JointElement(NewId(), Angle.HalfPi, Round(0.2, Z, Y, -X, 0, 0), Round(0.2, X, -Z, Y, 0.3, 0.3), Distance.Zero);
        var connection = new ConnectionForJointElement(default, Round(0.2, -Z, Y, X, 0, 0));
        var route = new AutomaticTraceRoute(ConstantList.Create(
                new AutomaticTraceElement(new StraightElement(NewId(), Round(0.2, -Z, Y, X, 0, 0), Length.CreateOrThrow(Meter.FromMeter(1)))),
                new AutomaticTraceElement(new TypedJointElement(JointElementType.Elbow, elbow))),
            new AutomaticTraceRouteTerminalConnections(connection, connection));

        var length = new Factory<IConcurrentAutomaticTraceLengthCalculator>().Create(project).CalculateLength(route);

        // The elbow counts as the straight distance between its connections, √(0.3² + 0.3²) =
        // 0.3·√2 ≈ 0.424 m, so the expected total is about 1.424 m.
        Assert.Equal(1 + 0.3 * Math.Sqrt(2), Meter.ValueInMeter(length.Meter), 6);
    }

    public void Dispose()
    {
        // Deletes the folder and all its content, and only when it exists.
        if (Directory.Exists(_dataFolder))
            Directory.Delete(_dataFolder, true);
    }
}
