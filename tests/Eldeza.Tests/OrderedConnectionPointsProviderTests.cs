using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelRepository.CommonFamilyHelpers's ordered connection points, which an element graphic symbol drawn between an element's two connection points asks
/// for: a pair put in order along its owner's axes, and the points at an axis' ends.
/// </summary>
public sealed class OrderedConnectionPointsProviderTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_pair_is_ordered_along_the_owner_s_x_axis_else_its_y_axis_and_the_axis_ends_find_their_nearest_points()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var provider = new Factory<IConcurrentOrderedConnectionPointsProvider>().Create(project);
        // The owner turned a quarter: its X axis is the world's Y axis, its Y axis the world's -X axis.
        var owner = new TransformationMatrix(Position3D.Zero, new Vector3(0, 1, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1));

        var (first, second) = (Point("a", 0, 2), Point("b", 5, 1));
        provider.DetermineConnectionPointsOrder(owner, ref first, ref second);
        Assert.Equal(("b", "a"), (first.ConnectionPoint, second.ConnectionPoint));

        // Across the owner's X axis (the same world Y), the owner's Y axis orders them: -X first.
        (first, second) = (Point("a", 1, 3), Point("b", 4, 3));
        provider.DetermineConnectionPointsOrder(owner, ref first, ref second);
        Assert.Equal(("b", "a"), (first.ConnectionPoint, second.ConnectionPoint));

        Assert.True(provider.TryGetAxisBeginEndConnectionPoints(Position(0, 0), Position(10, 0),
            [Point("end", 9, 0), Point("middle", 5, 0), Point("begin", 1, 0)], out var begin, out var end));
        Assert.Equal(("begin", "end"), (begin.ConnectionPoint, end.ConnectionPoint));
        Assert.False(provider.TryGetAxisBeginEndConnectionPoints(Position(0, 0), Position(10, 0), [Point("only", 5, 0)], out _, out _));
    }

    private static Position3D Position(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    private static ConnectionPointAdapter<string> Point(string name, double x, double y) =>
        new(new TransformationMatrix(Position(x, y), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis), name);

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
