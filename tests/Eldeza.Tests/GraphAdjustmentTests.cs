/*
 * Checks, in a project created on a temporary folder, that the grip point adapter moves an axis
 * grip by shifting one of the axis' interpolation points. Each test calls DragAxisGrip with an
 * interpolation and a grip number. It adds an axis holding three points in one transaction, moves
 * the grip one meter up in a second, and reads the stored points back for the test to compare.
 * Dispose removes the folder after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Graph.Adjusting: in an open project, the grip point adapter the project lifetime hands out moves the grip of a family
/// through the grip provider of its facade type; an axis' grips are routed by its interpolation.
/// </summary>
public sealed class GraphAdjustmentTests : IDisposable
{
    private static readonly Meter One = ValueObjectsAccess.Meter.FromMeter(1);
    /// <summary>
    /// Three points at the origin, (1, 0, 0) and (1, 1, 0), all on Z = 0, so a one-meter lift shows
    /// only in the point that was moved.
    /// </summary>
    private static readonly Position3D[] Points = [Position3D.Zero, new(One, Meter.Zero, Meter.Zero), new(One, One, Meter.Zero)];
    /// <summary>
    /// The grip's move: one meter along Z.
    /// </summary>
    private static readonly SpaceVector Up = new(Meter.Zero, Meter.Zero, One);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Dragging_a_linear_axis_s_end_grip_moves_its_last_interpolation_point_in_the_model()
    {
        // With linear interpolation, grip 1 lands on the last point: (1, 1, 0) plus Up gives (1,
        // 1, 1), and the first two points stay where they were.
        var moved = await DragAxisGrip(TraceSegmentInterpolation.Linear, 1);

        Assert.Equal([Points[0], Points[1], new Position3D(One, One, One)], moved);
    }

    [Fact]
    public async Task A_circular_arc_axis_s_grip_is_the_interpolation_point_of_its_index()
    {
        // For a circular arc, grip 1 is point 1: (1, 0, 0) becomes (1, 0, 1), and both ends stay.
        var moved = await DragAxisGrip(TraceSegmentInterpolation.CircularArc, 1);

        Assert.Equal([Points[0], new Position3D(One, Meter.Zero, One), Points[2]], moved);
    }

    private async Task<IReadOnlyList<Position3D>> DragAxisGrip(TraceSegmentInterpolation interpolation, int gripNumber)
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The project lifetime is opened directly on a new configuration for this folder, with the
        // configuration and its location registered as instances.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var adapter = new Factory<IConcurrentGripPointAdapter>().Create(project);
        var axisId = default(FamilyId);
        Assert.True(repository.TryExecuteTransaction(access =>
            {
                access.NewProduct().TryAddPredefinedFamily<IAxis>(out var axis);
                axis.EditableFacade().SetProperty(a => a.TraceSegmentInterpolation, interpolation).SetProperty(a => a.InterpolationPoints, Points.ToList());
                axisId = axis.Id;
            },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        var moved = false;
        // The transaction's commit and the adapter's own answer are asserted separately, since
        // each is reported on its own.
        Assert.True(repository.TryExecuteTransaction(access => moved = adapter.TryMoveGripPoint(access, axisId, gripNumber, Up),
            new TransactionInfo(TransactionDescription.ObjectMoving, TransactionMode.Default)));

        using var read = repository.ReadConnection();
        Assert.True(moved);
        // The project holds only the product added above, and its axis facade gives the stored
        // points.
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<IAxis>(out var movedAxis));
        return movedAxis.InterpolationPoints;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
