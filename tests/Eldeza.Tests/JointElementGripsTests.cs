/*
 * Checks the grips the project's joint element grips provider gives for hand-built product
 * instance data. JointElement writes a joint product to the repository, nesting one
 * connection-point product per frame and placing a joint instance. It then reads them back and
 * wraps them through Data in cacheless cache entries. Each connection point carries the drawable
 * family data the project's creator makes for it. A tee with a branch should give one grip at its
 * trunk's middle, and a two-point coupling none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// The grips a project's view representations give a joint element (Eldeza.ModelsRepository.DataCache.Implementation's provider on Eldeza.RouteTrace's joint element factory):
/// one at the middle of each trunk a branch leaves, none for a fitting with no branch.
/// </summary>
public sealed class JointElementGripsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_tee_gets_one_grip_at_the_middle_of_its_trunk_placed_by_the_instance_and_a_straight_coupling_none()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var provider = new Factory<IConcurrentJointElementGripsProvider>().Create(project);
        // The trunk's ends sit at x = -0.5 and x = 0.5 with opposite Z axes, and the branch at y =
        // 0.5. The trunk's middle is the joint's local origin.
        var trunkFrom = Frame(-0.5, 0, Vector3.YAxis, Vector3.ZAxis, Vector3.XAxis);
        var trunkTo = Frame(0.5, 0, -Vector3.YAxis, Vector3.ZAxis, -Vector3.XAxis);
        var branch = Frame(0, 0.5, Vector3.XAxis, Vector3.ZAxis, -Vector3.YAxis);

        var tee = JointElement(project, Frame(2, 3, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis), trunkFrom, trunkTo, branch);
        var coupling = JointElement(project, Frame(2, 3, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis), trunkFrom, trunkTo);

        // With identity axes, the placement's translation (2, 3) moves the local origin (0, 0, 0)
        // to (2, 3, 0); the grip is compared within Meter.Epsilon.
        var grip = Assert.Single(provider.GetGripPositions(tee, TransformationMatrix.Identity));
        Assert.True(grip.Equals(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon));
        // The coupling has the same trunk frames but no branch.
        Assert.Empty(provider.GetGripPositions(coupling, TransformationMatrix.Identity));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static TransformationMatrix Frame(double x, double y, Vector3 xAxis, Vector3 yAxis, Vector3 zAxis) =>
        new(new Position3D(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0)), xAxis, yAxis, zAxis);

    /// <summary>
    /// An instance, placed by <paramref name="placement"/>, of a product holding, per frame, an instance of a connection
    /// point's product; its data as Eldeza.Bim.CacheControllers's product instance cache controller makes it, the connection points' entries
    /// as the project's drawable data creator makes them.
    /// </summary>
    private static IProductInstanceData JointElement(IAsyncNestedLifetime project, TransformationMatrix placement, params TransformationMatrix[] connectionPoints)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Stays default until the transaction lambda sets it; the lambda also fills pointIds.
        ProductInstanceId jointId = default;
        var pointIds = new List<ProductInstanceId>();
        Assert.True(repository.TryExecuteTransaction(access =>
            {
                var joint = access.NewProduct();
                // The joint needs a space graphic model so its instance can take the placement
                // below.
                joint.AddFamilyOrThrow<ISpaceGraphicModel>();
                foreach (var frame in connectionPoints)
                {
                    var point = access.NewProduct();
                    point.AddFamilyOrThrow<ISpaceGraphicModel>();
                    point.AddFamilyOrThrow<ISpaceConnectionPoint>();
                    // Each connection point becomes a nested instance of the joint, and its frame
                    // is set as that instance's transformation.
                    var instance = joint.NewProductInstance(point);
                    instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(m => m.Transformation, frame);
                    pointIds.Add(instance.Id);
                }

                // The joint instance is nested in a new product with no families, and only its
                // transformation is set.
                var jointInstance = access.NewProduct().NewProductInstance(joint);
                jointInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(m => m.Transformation, placement);
                jointId = jointInstance.Id;
            },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        var creator = new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project);
        // ToList runs every read now, while the read connection opened above is still in use.
        var points = pointIds.Select(id =>
        {
            Assert.True(read.TryGetProductInstance(id, out var instance));
            // Each point's entry holds its graphic model, no nested entries, and one drawable
            // family entry from the creator for its connection point facade.
            return CachelessDataCacheEntry.FromData(id.AsUntyped(),
                Data(id, instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>(), [], [creator.Create(instance.GetPredefinedFacadeOrThrow<ISpaceConnectionPoint>(), read)]));
        }).ToList();
        Assert.True(read.TryGetProductInstance(jointId, out var jointRead));
        // The joint's entry lists the points as its nested entries and has no drawable families of
        // its own.
        return Data(jointId, jointRead.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>(), points, []);
    }

    /// <summary>
    /// Wraps the model in a cacheless entry and gives an empty visibility entry; the remaining
    /// collections are empty and the last two arguments are null.
    /// </summary>
    private static IProductInstanceData Data(ProductInstanceId id, ISpaceGraphicModel model, IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nested,
        IReadOnlyList<IDataCacheEntry<IDrawableFamilyData>> families) =>
        new ProductInstanceData(CachelessDataCacheEntry.FromData(id.AsUntyped(), model), nested,
            CachelessDataCacheEntry.Empty<IProductInstanceVisibilityData>(id.AsUntyped()), families, [], [], null, null);
}
