using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.ConnectionTree;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.Reactors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.HVAC;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Ventilation reactors (108) on a project lifetime as the plug-in builds it: the trees its controller calculates are
/// joined by 114's point providers, its main lines measured by their lengths.
/// </summary>
public sealed class VentilationReactorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    private abstract class Part : IVentilationEquipmentForCalculations
    {
        public FamilyId FamilyId { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public ProductInstanceId Id { get; } = new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));
        public TransformationMatrix At { get; init; } = Place(0, 0, new Vector3(1, 0, 0));
    }

    private sealed class Enter : Part, ISystemEnterVentilationEquipment
    {
        public VentilationSystemType SystemType => VentilationSystemType.Supply;
        public Speed MaxSpeed => Speed.CreateOrThrow(MeterPerSecond.FromMeterPerSecond(10));
        public Temperature AirTemperature => default;
        public Length EquivalentDiameter => default;
        public IReadOnlyList<SpeedColorPair> ColorTable => [];
    }

    private sealed class Duct(double length) : Part, ILinearVentilationEquipment
    {
        public Length EquivalentDiameter => default;
        public Length AbsoluteRoughness => default;
        public Distance Length => Distance.CreateOrThrow(Meter.FromMeter(length));
    }

    private sealed class Tee : Part, ITeeVentilationEquipment
    {
        public PrincipalAngle BranchAngle => PrincipalAngle.CreateOrThrow(Radian.FromDegree(90));
        public Length TrunkLength => Length.CreateOrThrow(Meter.FromMeter(1));
        public Length BranchLength => Length.CreateOrThrow(Meter.FromMeter(0.5));
        public Distance DistanceToIntersection => Distance.CreateOrThrow(Meter.FromMeter(0.5));
    }

    private static TransformationMatrix Place(double x, double y, Vector3 axis) =>
        new(new Position3D(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0)), axis, new Vector3(-axis.Y, axis.X, 0), new Vector3(0, 0, 1));

    private static double Flow(ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> results, Part part) =>
        results[part.Id].AirConsumption.CubicMeterPerSecond.Value;

    [Fact]
    public async Task A_tee_and_second_outlet_added_to_a_duct_network_are_summed_into_the_trunk_when_it_is_recalculated()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var trees = new Factory<IConnectionTreeBuilder<IVentilationEquipmentForCalculations, ISystemEnterVentilationEquipment>>().Create(project);
        var calculator = new Factory<IAerodynamicCalculator>().Create(project);
        var (enter, trunk, tee) = (new Enter(), new Duct(2), new Tee { At = Place(2, 0, new Vector3(1, 0, 0)) });
        var (first, second) = (new Duct(1) { At = Place(2, 0, new Vector3(1, 0, 0)) }, new Duct(1) { At = Place(2.5, 0.5, new Vector3(0, 1, 0)) });
        var outlets = new[] { new IdentifiedAirConsumption(first.Id, VolumetricFlow.CreateOrThrow(CubicMeterPerSecond.FromCubicMeterPerSecond(0.1))),
            new IdentifiedAirConsumption(second.Id, VolumetricFlow.CreateOrThrow(CubicMeterPerSecond.FromCubicMeterPerSecond(0.2))) };

        ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> Calculate(params Part[] parts) => calculator.Calculate(
            trees.Build(parts.Select(p => new InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>(p, p.Id, p.At)).ToList(),
                ConstantDictionary<ProductInstanceId, SurfaceIncutPoints>.Empty).GoodRoots,
            new Dictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>>(), outlets.Where(o => parts.Any(p => p.Id.Equals(o.Id))));
        var before = Calculate(enter, trunk, first);
        first = new Duct(1) { At = Place(3, 0, new Vector3(1, 0, 0)) };
        outlets[0] = outlets[0] with { Id = first.Id };
        var after = Calculate(enter, trunk, tee, first, second);

        Assert.Equal(0.1, Flow(before, trunk), 9);
        Assert.Equal(0.3, Flow(after, trunk), 9);
        Assert.Equal(0.3, Flow(after, tee), 9);
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
