/*
 * Tests two cache lookups in an opened project and, without any project, the centred trace axis
 * computation on hand-built facades. The first fact places a fan product inside a room product in
 * one transaction, then polls the product-of-instance cache for the instance and the product GUI
 * descriptor cache for the room. The second fact calls the controller's CreateData directly with a
 * trace and connection points built by the Placement and Connection helpers, checking the chosen
 * axis ends and the empty result for too few connections.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using System.Linq;
using Eldeza.Bim.CacheControllers;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.AssociativityRepoObjectServiceTests;
using static Eldeza.Tests.TableViewProfileDataBuildingTests;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Bim.CacheControllers's product-of-instance and product GUI descriptor controllers in an open project: each
/// fills its cache for what the repository gets; the centred trace axis controller's choice of the axis ends.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class BimCacheControllersPartETests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_and_its_room_get_their_product_and_gui_descriptor_entries()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ProductId fan = default, room = default;
        ProductInstanceId instance = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var fanProduct = access.NewNamedProduct("Fan", null);
            var roomProduct = access.NewNamedProduct("Room", null);
            instance = roomProduct.NewProductInstance(fanProduct).Id;
            (fan, room) = (fanProduct.Id, roomProduct.Id);
        }, TransactionDescription.AddingProduct));

        var ofInstance = new Factory<IConcurrentDataCacheWithCreation<IProductOfProductInstance>>().Create(project).GetOrAddDataCacheEntry(instance.AsUntyped());
        IProductOfProductInstance? product = null;
        Assert.True(SpinWait.SpinUntil(() => ofInstance.TryGetData(out product), TimeSpan.FromSeconds(20)));
        // The instance's product data is expected to be set, and its id is the fan's untyped id,
        // not the id of the room that holds the instance.
        Assert.Equal(fan.AsUntyped(), product!.ProductData!.Id);

        var gui = new Factory<IConcurrentDataCacheWithCreation<IProductGuiDescriptor>>().Create(project).GetOrAddDataCacheEntry(room.AsUntyped());
        IProductGuiDescriptor? descriptor = null;
        Assert.True(SpinWait.SpinUntil(() => gui.TryGetData(out descriptor), TimeSpan.FromSeconds(20)));
        Assert.Equal("Room", descriptor!.Name);
        // The room's top product instances hold only the one instance placed in it.
        Assert.Equal(instance.AsUntyped(), Assert.Single(descriptor.TopProductInstances.ToArray()).Id);
    }

    [Fact]
    public void A_traces_centred_axis_runs_between_the_connections_nearest_its_ends_and_is_empty_with_fewer_than_two()
    {
        // The controller is built directly with its connection point provider, so this fact needs
        // no application or project.
        var controller = new ConcurrentCenteredTraceAxisDataCacheController(new ConcurrentConnectionPointInstanceProviderByDescriptionData());
        var trace = Facade.Of<IInstanceDescriptionWithAxis>(("TransformationMatrix", Placement(P(1, 0))),
            ("Axis", Facade.Of<IAxis>(("InterpolationPoints", new[] { P(0, 0), P(4, 0) }))));
        var (begin, end) = (Connection(P(1, 0)), Connection(P(5, 0)));

        // The connections are passed end first, yet the axis comes back from begin to end at the
        // two connection positions, so the ends follow nearness to the axis ends and not list
        // order.
        Assert.Equal(new[] { P(1, 0), P(5, 0) }, controller.CreateData(new InstanceForCenteredTraceAxis(trace, new[] { end, begin })).Axis.ToArray());
        // With a single connection the controller returns the shared CenteredTraceAxis.Empty
        // instance, checked by identity.
        Assert.Same(CenteredTraceAxis.Empty, controller.CreateData(new InstanceForCenteredTraceAxis(trace, new[] { begin })));
    }

    /// <summary>
    /// Builds a placement facade from the given position and the three unit axes, so the
    /// transformation has no rotation or scaling.
    /// </summary>
    private static IGlobalTransformationMatrix Placement(Position3D position) =>
        Facade.Of<IGlobalTransformationMatrix>(("Transformation", new TransformationMatrix(position, new(1, 0, 0), new(0, 1, 0), new(0, 0, 1))));

    /// <summary>
    /// Builds a connected instance facade with the given placement and a 0.2 m by 0.2 m connection
    /// point.
    /// </summary>
    private static IGlobalInstanceWithConnectionDescription Connection(Position3D position) =>
        Facade.Of<IGlobalInstanceWithConnectionDescription>(("GlobalTransformationMatrix", Placement(position)), ("ConnectionPoint",
            Facade.Of<ISpaceConnectionPoint>(("Width", Length.CreateOrThrow(Meter.FromMeter(0.2))), ("Height", Length.CreateOrThrow(Meter.FromMeter(0.2))))));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
