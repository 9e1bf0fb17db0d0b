/*
 * Checks how air flows are summed through a ventilation network, first in memory and then through
 * a project repository. The first test turns Part objects into connection trees and passes the
 * good roots straight to the aerodynamic calculator. It does this before and after a tee and a
 * second branch are added. The second test creates a project through the project manager, writes
 * an enter, a trunk duct and an outlet, and polls until a calculated air consumption appears on
 * the trunk. The internal helpers Named, Equipment and Place are static so other test classes can
 * reuse them; VentilationNotificationTests calls Place.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ConnectionTree;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.Reactors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Ventilation reactors (Eldeza.Ventilation.Reactors) on a project lifetime as the plug-in builds it: the trees its controller calculates are
/// joined by Eldeza.Ventilation's point providers, its main lines measured by their lengths; and a duct network written into the
/// repository of a project Eldeza.Project's project manager created, for Eldeza.Ventilation.Reactors's controller subscribed by Eldeza.DescriptionRouters.PipelineImplementation's integrator.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class VentilationReactorsTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temp folder, which Dispose deletes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Each Part draws fresh random family and instance ids, so every part is a separate key in the
    /// result dictionary. Its position reaches the tree builder through At. Transformation stays
    /// identity whatever At is.
    /// </summary>
    private abstract class Part : IVentilationEquipmentForCalculations
    {
        public FamilyId FamilyId { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public ProductInstanceId Id { get; } = new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));
        /// <summary>
        /// By default a part sits at the origin with its axis along +X.
        /// </summary>
        public TransformationMatrix At { get; init; } = Place(0, 0, new Vector3(1, 0, 0));
        public TransformationMatrix Transformation => TransformationMatrix.Identity;
    }

    private sealed class Enter : Part, ISystemEnterVentilationEquipment
    {
        public VentilationSystemType SystemType => VentilationSystemType.Supply;
        public Speed MaxSpeed => Speed.CreateOrThrow(MeterPerSecond.FromMeterPerSecond(10));
        public Temperature AirTemperature => default;
        public Length EquivalentDiameter => default;
        public IReadOnlyList<SpeedColorPair> ColorTable => [];
    }

    /// <summary>
    /// The length is given in metres and turned into a Distance on each read.
    /// </summary>
    private sealed class Duct(double length) : Part, ILinearVentilationEquipment
    {
        public Length EquivalentDiameter => default;
        public Length AbsoluteRoughness => default;
        public Distance Length => Distance.CreateOrThrow(Meter.FromMeter(length));
    }

    /// <summary>
    /// A tee with a 90° branch: its trunk is 1 m long, and its branch leaves 0.5 m along the trunk
    /// and runs 0.5 m.
    /// </summary>
    private sealed class Tee : Part, ITeeVentilationEquipment
    {
        public PrincipalAngle BranchAngle => PrincipalAngle.CreateOrThrow(Radian.FromDegree(90));
        public Length TrunkLength => Length.CreateOrThrow(Meter.FromMeter(1));
        public Length BranchLength => Length.CreateOrThrow(Meter.FromMeter(0.5));
        public Distance DistanceToIntersection => Distance.CreateOrThrow(Meter.FromMeter(0.5));
    }

    /// <summary>
    /// Uses axis as the X axis and takes the Y axis as axis turned 90° counterclockwise in the XY
    /// plane, (-y, x, 0), with Z always up. For example, axis (0, 1, 0) gives a Y axis of (-1, 0,
    /// 0).
    /// </summary>
    private static TransformationMatrix Place(double x, double y, Vector3 axis) =>
        new(new Position3D(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0)), axis, new Vector3(-axis.Y, axis.X, 0), new Vector3(0, 0, 1));

    /// <summary>
    /// Reads a part's result in cubic metres per second, looked up by the part's instance id.
    /// </summary>
    private static double Flow(ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> results, Part part) =>
        results[part.Id].AirConsumption.CubicMeterPerSecond.Value;

    [Fact]
    public async Task A_tee_and_second_outlet_added_to_a_duct_network_are_summed_into_the_trunk_when_it_is_recalculated()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The project lifetime is built directly from the application lifetime, with the
        // configuration and its location registered as instances. No project manager is involved.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var trees = new Factory<IConnectionTreeBuilder<IVentilationEquipmentForCalculations, ISystemEnterVentilationEquipment>>().Create(project);
        var calculator = new Factory<IAerodynamicCalculator>().Create(project);
        // The enter and a 2 m trunk duct start at the origin, and the tee sits at the trunk's end,
        // x = 2.
        var (enter, trunk, tee) = (new Enter(), new Duct(2), new Tee { At = Place(2, 0, new Vector3(1, 0, 0)) });
        // The second branch starts at x = 2 + 0.5 and y = 0.5 (the tee's distance to the
        // intersection, then its branch length) and heads along +Y.
        var (first, second) = (new Duct(1) { At = Place(2, 0, new Vector3(1, 0, 0)) }, new Duct(1) { At = Place(2.5, 0.5, new Vector3(0, 1, 0)) });
        // The outlets are keyed by duct id, so a duct that is replaced needs its entry re-keyed.
        var outlets = new[] { new IdentifiedAirConsumption(first.Id, VolumetricFlow.CreateOrThrow(CubicMeterPerSecond.FromCubicMeterPerSecond(0.1))),
            new IdentifiedAirConsumption(second.Id, VolumetricFlow.CreateOrThrow(CubicMeterPerSecond.FromCubicMeterPerSecond(0.2))) };

        // Builds trees from only the given parts and calculates on their good roots. It passes an
        // empty area map, and only the outlets whose id is among the parts, so the second outlet
        // does not count in the first run.
        ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> Calculate(params Part[] parts) => calculator.Calculate(
            trees.Build(parts.Select(p => new InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>(p, p.Id, p.At)).ToList(),
                ConstantDictionary<ProductInstanceId, SurfaceIncutPoints>.Empty).GoodRoots,
            new Dictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>>(), outlets.Where(o => parts.Any(p => p.Id.Equals(o.Id))));
        // Before the change, the first branch duct starts right at the trunk's end, x = 2.
        var before = Calculate(enter, trunk, first);
        // The new Duct gets a new id and sits at x = 3, after the tee's 1 m trunk. The outlet is
        // therefore copied with that id, or its flow would no longer match any part.
        first = new Duct(1) { At = Place(3, 0, new Vector3(1, 0, 0)) };
        outlets[0] = outlets[0] with { Id = first.Id };
        var after = Calculate(enter, trunk, tee, first, second);

        // The trunk carries 0.1 before the change and 0.1 + 0.2 = 0.3 after it, and so does the
        // tee; values are compared to 9 decimal places.
        Assert.Equal(0.1, Flow(before, trunk), 9);
        Assert.Equal(0.3, Flow(after, trunk), 9);
        Assert.Equal(0.3, Flow(after, tee), 9);
    }

    [Fact]
    public async Task The_air_consumption_of_an_outlet_is_written_to_the_trunk_when_the_duct_network_is_recalculated()
    {
        // The extra registration lets OpenProjectRepository.Of hand out the repository of the
        // project that is created below.
        using var application = new StartedApplication(_dataFolder, ModelsRepositoryImplementationTests.OpenProjectRepository.Registration);
        Directory.CreateDirectory(_dataFolder);
        var project = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The project is created through the project manager, with a 60 s limit so a hang fails
        // the test instead of blocking it.
        Assert.True((await application.Services.ProjectManager.NewAsync(project).WaitAsync(TimeSpan.FromSeconds(60))).IsSuccess);
        var repository = ModelsRepositoryImplementationTests.OpenProjectRepository.Of(project);
        // The family schema comes from the application lifetime, not from a project lifetime.
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        var trunk = default(ProductInstanceId);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var network = Named(access.NewProduct());
            var enter = Named(access.NewProduct());
            Equipment<ISystemEnterVentilationEquipment>(schema, enter)
                .SetProperty(e => e.MaxSpeed, Speed.CreateOrThrow(MeterPerSecond.FromMeterPerSecond(10)));
            var duct = Named(access.NewProduct());
            Equipment<ILinearVentilationEquipment>(schema, duct).SetProperty(d => d.Length, Distance.CreateOrThrow(Meter.FromMeter(2)));
            var outlet = Named(access.NewProduct());
            Equipment<ILinearVentilationEquipment>(schema, outlet).SetProperty(d => d.Length, Distance.CreateOrThrow(Meter.FromMeter(1)));
            // Only the outlet carries an air consumption, 0.1 m³/s; this is the value expected on
            // the trunk.
            outlet.GetOrAddFamily<IEditableAirConsumption>().EditableFacade()
                .SetProperty(a => a.AirConsumption, VolumetricFlow.CreateOrThrow(CubicMeterPerSecond.FromCubicMeterPerSecond(0.1)));
            // The enter and the 2 m duct start at 0 and the outlet at 2, so the outlet is joined
            // to the duct's far end.
            Place(network.NewProductInstance(enter), 0);
            trunk = Place(network.NewProductInstance(duct), 0).Id;
            Place(network.NewProductInstance(outlet), 2);
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        // The calculation runs after the transaction, so the test waits until the trunk has a
        // calculated value.
        await Poll.Whether(() => CalculatedAirConsumption(repository, trunk) != null);

        // A value that is still null becomes NaN, which makes the equality fail instead of
        // throwing.
        Assert.Equal(0.1, CalculatedAirConsumption(repository, trunk) ?? double.NaN, 9);
        Assert.True((await application.Services.ProjectManager.CloseAsync().WaitAsync(TimeSpan.FromSeconds(60))).IsSuccess);
    }

    /// <summary>
    /// Deletes the folder without checking first that it exists.
    /// </summary>
    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    /// <summary>
    /// Gives every part the same name and a graphic model, which Place needs.
    /// </summary>
    internal static IProduct Named(IProduct product)
    {
        product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Network part");
        product.GetOrAddFamily<ISpaceGraphicModel>();
        return product;
    }

    /// <summary>
    /// Adds the predefined family that the schema describes for T and asserts that it was added. It
    /// then returns a setter on that new family, typed as T, so properties can be set in a chain.
    /// </summary>
    internal static IFamilyFacadePropertiesSetter<T> Equipment<T>(IConcurrentFamilyFacadeSchema schema, IProduct product) where T : class, IVentilationEquipmentForCalculations
    {
        Assert.True(product.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(T))!, out var family));
        return ((IPredefinedFamily)family.AsRepositoryObject()).AsEditable<T>();
    }

    /// <summary>
    /// Places the instance x metres along X with the standard axes and returns it, so callers can
    /// chain .Id.
    /// </summary>
    internal static IProductInstance Place(IProductInstance instance, double x)
    {
        instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(m => m.Transformation, new TransformationMatrix(
            new Position3D(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0)), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1)));
        return instance;
    }

    /// <summary>
    /// Returns the first calculated air consumption of the instance in cubic metres per second. It
    /// returns null when the instance cannot be read or has no such family yet.
    /// </summary>
    private static double? CalculatedAirConsumption(IConcurrentRepository repository, ProductInstanceId instance)
    {
        using var connection = repository.ReadConnection(false);
        return connection.TryGetProductInstance(instance, out var read)
            ? read.GetPredefinedFamilies<ICalculatedAirConsumption>().Select(f => (double?)f.Facade().AirConsumption.CubicMeterPerSecond.Value).FirstOrDefault()
            : null;
    }
}
