/*
 * Moves a leader's grip in a started application. A view is made on a new room product in one
 * transaction, and a simple leader is added to it through the command client. The grip point
 * adapter then moves grip 1 by 1 m along y inside a gripping transaction. Read back, the leader
 * keeps its position at (1, 2) while its extension line position goes from (3, 4) to (3, 5), so
 * grip 1 is the extension line point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Leaders in an open project: a leader's grip dragged through the project's grip point adapter (Eldeza.ModelsRepository.Graph.Adjusting's leader grip
/// providers over Eldeza.ModelsRepository.LeadersTransformation's transformer).
/// </summary>
public sealed class LeaderGripsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Dragging_a_leader_s_extension_line_grip_moves_that_point_alone()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var viewId = NewView(repository);
        // The leader sits at (1, 2) m and its extension line at (3, 4) m.
        var leaderId = await AddLeader(project, viewId, new Position2D(Meters(1), Meters(2)), new Position2D(Meters(3), Meters(4)));
        var adapter = new Factory<IConcurrentGripPointAdapter>().Create(project);

        var moved = false;
        // The adapter's result is captured inside the transaction, so the transaction and the move
        // are asserted separately.
        Assert.True(repository.TryExecuteTransaction(access => moved = adapter.TryMoveGripPoint(access, leaderId, 1,
            new SpaceVector(Meter.Zero, Meters(1), Meter.Zero)), TransactionDescription.ObjectGripping));

        Assert.True(moved);
        var leader = LeadersAndSymbolsViewTests.ReadLeaders(repository, viewId).Single();
        Assert.Equal((new Position2D(Meters(1), Meters(2)), new Position2D(Meters(3), Meters(5))), (leader.Position, leader.ExtensionLinePosition));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Meters from a plain number.
    /// </summary>
    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// A room product's view.
    /// </summary>
    private static ViewId NewView(IConcurrentRepository repository)
    {
        // Assigned inside the transaction and returned only after the assertion that it succeeded.
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
            viewId = ViewEntitiesPasteTests.NewSpaceView(access.NewNamedProduct("Room", null), "View1").Id, TransactionDescription.AddingProduct));
        return viewId;
    }

    /// <summary>
    /// Adds a simple leader with an empty product instance id, then reads the view's leaders back.
    /// It expects exactly one and returns its family id, the id the grip adapter moves.
    /// </summary>
    private static async Task<FamilyId> AddLeader(IAsyncNestedLifetime project, ViewId viewId, Position2D leader, Position2D extensionLine)
    {
        var added = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new AddLeaderCommand(viewId, new LeaderPositionParameters(leader, extensionLine, Meter.Zero), ProductInstanceId.Empty, LeaderType.Simple))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));
        return LeadersAndSymbolsViewTests.ReadLeaders(new Factory<IConcurrentRepository>().Create(project), viewId).Single().FamilyId;
    }
}
