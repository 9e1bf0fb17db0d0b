using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Graph.Adjusting;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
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
/// Leaders in an open project: a leader's grip dragged through the project's grip point adapter (068's leader grip
/// providers over 047's transformer); a bound leader's binding kind written through 205's property command goes
/// through 175's leader setter, which keeps the leader where it is in the model.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class LeaderGripsAndTextTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Dragging_a_leader_s_extension_line_grip_moves_that_point_alone()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var viewId = NewView(repository, out _);
        var leaderId = await AddLeader(project, viewId, new Position2D(Meters(1), Meters(2)), new Position2D(Meters(3), Meters(4)));
        var adapter = new Factory<IConcurrentGripPointAdapter>().Create(project);

        var moved = false;
        Assert.True(repository.TryExecuteTransaction(access => moved = adapter.TryMoveGripPoint(access, leaderId, 1,
            new SpaceVector(Meter.Zero, Meters(1), Meter.Zero)), TransactionDescription.ObjectGripping));

        Assert.True(moved);
        var leader = ReadLeaders(repository, viewId).Single();
        Assert.Equal((new Position2D(Meters(1), Meters(2)), new Position2D(Meters(3), Meters(5))), (leader.Position, leader.ExtensionLinePosition));
    }

    [Fact]
    public async Task A_bound_leader_s_binding_kind_written_on_the_property_page_keeps_the_leader_in_its_place()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var viewId = NewView(repository, out var fan);
        var leaderId = await AddLeader(project, viewId, new Position2D(Meters(11), Meters(2)), new Position2D(Meters(13), Meters(4)));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var bound = await client.ExecuteCommandAsync(new BindLeaderPositionToProductInstanceCommand(leaderId, fan)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(bound.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        var bindingKind = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project)
            .FromPredefinedFacade<ILeaderBase, LeaderPositionBindingKind>(leader => leader.PositionBindingKind);
        var setters = new Factory<IConcurrentCustomPropertyInstanceValueSetterProvider>().Create(project);
        Assert.True(SpinWait.SpinUntil(() => setters.TryGetCustomValueSetter(new InstanceFieldId(leaderId, bindingKind), out _), TimeSpan.FromSeconds(20)));

        var changed = await client.ExecuteCommandAsync(new PropertyValuesChangedCommand([leaderId], bindingKind, LeaderPositionBindingKind.None))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // Bound whole, the leader was stored in the instance's coordinates; unbound, it is stored where it stands.
        Assert.True(changed.TryGetOutput(out _));
        var unbound = ReadLeaders(repository, viewId).Single();
        Assert.Equal(LeaderPositionBindingKind.None, unbound.PositionBindingKind);
        Assert.Equal((new Position2D(Meters(11), Meters(2)), new Position2D(Meters(13), Meters(4))), (unbound.Position, unbound.ExtensionLinePosition));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// A room product's view, and a fan instance in the room moved 10 m along X.
    /// </summary>
    private static ViewId NewView(IConcurrentRepository repository, out ProductInstanceId fan)
    {
        ViewId viewId = default;
        ProductInstanceId instanceId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id;
            var fanProduct = access.NewNamedProduct("Fan", null);
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = room.NewProductInstance(fanProduct);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(model => model.Transformation,
                (TransformationMatrix)new TransformationMatrixStruct(new Position3D(Meters(10), Meter.Zero, Meter.Zero), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            instanceId = instance.Id;
        }, TransactionDescription.AddingProduct));
        fan = instanceId;
        return viewId;
    }

    private static async Task<FamilyId> AddLeader(IAsyncNestedLifetime project, ViewId viewId, Position2D leader, Position2D extensionLine)
    {
        var added = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new AddLeaderCommand(viewId, new LeaderPositionParameters(leader, extensionLine, Meter.Zero), ProductInstanceId.Empty, LeaderType.Simple))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.TryGetOutput(out _));
        return ReadLeaders(new Factory<IConcurrentRepository>().Create(project), viewId).Single().FamilyId;
    }

    private static List<ISimpleLeader> ReadLeaders(IConcurrentRepository repository, ViewId viewId)
    {
        var leaders = new List<ISimpleLeader>();
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProductView(viewId, out var view));
            leaders.AddRange(view.GetPredefinedFamilies<ISimpleLeader>().Select(family => family.Facade()));
        }, TransactionDescription.Default));
        return leaders;
    }
}
