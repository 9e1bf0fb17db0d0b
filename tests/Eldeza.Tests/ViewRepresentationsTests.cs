/*
 * Starts the application on a fresh temporary data folder, opens a project there, adds a product
 * holding a predefined level family, and has the project's drawable families data creator build
 * the level's drawable data entry. That entry, together with a view entry whose data throws on any
 * use, feeds a level view representation. The representation is invalidated, drawn into a
 * recording host, and checked through the recorded polylines and its bound box. Dispose removes
 * the folder after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.EventBroker;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's view representations in an open project: a project's level, from the drawable data the project makes for it,
/// drawn into the host's recording world draw.
/// </summary>
public sealed class ViewRepresentationsTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for every test, so each test gets its own
    /// Guid-named folder; the "N" format writes the Guid as 32 hex digits with no hyphens.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_project_s_level_representation_draws_its_two_crossing_lines_and_is_bounded_by_them()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (level, entry) = AddFamily<ILevel>(project);

        var representation = new VolumeLevelViewRepresentation(new Factory<IConcurrentEventPublisher>().Create(project),
            (IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILevel>>)entry, View());
        // Invalidation runs before the draw, and the test passes the default value for its
        // argument.
        representation.InvalidateGraphicParts(default);
        var host = new RecordingWorldDraw();
        // The world geometry gets a scalar of 1000, and the expected points below are the level's
        // extents in meters times 1000.
        representation.DrawViewRepresentation(new GiWorldDraw(host, new GiWorldGeometry(host, new PositiveScalar(1000)), DummyLineTypeToObjectIdConverter.Instance),
            default, GripOffsetsProvider<ICustomGripData>.Empty, EntityDrawContext.DwgExport());

        // Polylines are taken in the order they were recorded, so lines[0] must be the X line and
        // lines[1] the Y line.
        var lines = host.Primitives.Where(p => p.Kind == "Polyline").Select(p => p.Points).ToArray();
        // The X line runs from -BackX to +AheadX along X. For example, BackX 2 m and AheadX 3 m
        // give (-2000, 0, 0) to (3000, 0, 0).
        Assert.Equal([new CadPoint3D(-level.BackX.Meter.ValueInMeter() * 1000, 0, 0), new CadPoint3D(level.AheadX.Meter.ValueInMeter() * 1000, 0, 0)], lines[0]);
        Assert.Equal([new CadPoint3D(0, -level.BackY.Meter.ValueInMeter() * 1000, 0), new CadPoint3D(0, level.AheadY.Meter.ValueInMeter() * 1000, 0)], lines[1]);
        // The bound box is compared in meters, not scaled by 1000, with the Ahead corner given
        // first and the Back corner second.
        Assert.Equal(new BoundingBox3D(new Position3D(level.AheadX.Meter, level.AheadY.Meter, Meter.Zero), new Position3D(-level.BackX.Meter, -level.BackY.Meter, Meter.Zero)), representation.GetBoundBox());
    }

    public void Dispose()
    {
        // The folder is deleted only if it exists, so a test that failed before creating it does
        // not fail again in Dispose.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A new product with the family, and the family's drawable data entry as the project's data creator makes it.
    /// </summary>
    private static (T Family, IDataCacheEntry<IDrawableFamilyData> Entry) AddFamily<T>(IAsyncNestedLifetime project)
        where T : class, IDrawable, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The lambda adds a new product and puts the predefined family T on it; the assertion
        // fails if the transaction reports failure.
        Assert.True(repository.TryExecuteTransaction(access => access.NewProduct().TryAddPredefinedFamily<T>(out _),
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        // The read connection stays open until the method returns, because the data creator on the
        // return line reads through it.
        using var read = repository.ReadConnection();
        // Single() requires the project to hold exactly one product; with none or more than one it
        // throws.
        Assert.True(((IReadOnlyProductInstanceComposition)read.GetProducts().Single()).TryGetPredefinedFacade<T>(out var family));
        return (family, new Factory<IConcurrentDrawableFamiliesDataCreator>().Create(project).Create(family, read));
    }

    /// <summary>
    /// The entry pairs a random instance id with a proxy that throws on any call, so the test fails
    /// loudly if the level representation reads the view's data.
    /// </summary>
    private static IDataCacheEntry<ISpaceDwgViewData> View() =>
        CachelessDataCacheEntry.FromData(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), Unused<ISpaceDwgViewData>());

    /// <summary>
    /// DispatchProxy.Create needs T to be an interface and the proxy class to be neither sealed nor
    /// abstract, which is why NotCalled is a plain public class.
    /// </summary>
    private static T Unused<T>() => DispatchProxy.Create<T, NotCalled>();

    public class NotCalled : DispatchProxy
    {
        /// <summary>
        /// Every member, property getters included, throws with the member's name in the message.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            throw new InvalidOperationException($"{targetMethod?.Name} was not to be called.");
    }
}
