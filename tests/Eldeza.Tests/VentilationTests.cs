/*
 * Checks the pressure loss of a single equipment element of each kind against values worked out by
 * hand. Each facade record is wrapped as a directed connection-tree item running from trunk start
 * to trunk end. It goes to the only calculator from the project lifetime whose facade type it is
 * an instance of, with no neighbours. The losses, rounded to two places, are compared in network
 * order. The records implement the equipment interfaces straight from their constructor values,
 * and the Facade base gives them a default family id and an identity transformation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.ConnectionTree;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation: a duct network's pressure losses by the calculators a project lifetime of the started application hands out.
/// </summary>
public sealed class VentilationTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temp folder, which Dispose deletes when it exists.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Enter_duct_bend_and_air_distributor_lose_what_their_rules_give()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // Every pressure-loss calculator registered in the project lifetime; each facade below
        // must match exactly one of them.
        var calculators = new Factory<IReadOnlyList<IPressureLossCalculator>>().Create(project);

        // Builds a Length from millimetres; 250 mm is the equivalent diameter of the duct, bend
        // and distributor.
        Length mm(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));
        // A two-point flow-to-pressure table, 0.1 m³/s → 20 Pa and 0.3 m³/s → 60 Pa. The test flow
        // of 0.2 m³/s lies halfway between, which gives the expected 40 Pa.
        var table = new[] { (0.1, 20.0), (0.3, 60.0) }.Select(p => new VolumetricFlowPressurePair(
            VolumetricFlow.CreateOrThrow(p.Item1.FromCubicMeterPerSecond()), Pressure.CreateOrThrow(p.Item2.FromPascal()))).ToList();
        IPredefinedFamilyFacade[] network =
        [
            new Enter(),
            new Duct(mm(250), mm(0.1), Distance.CreateOrThrow(10.0.FromMeter())),
            new Bend(mm(250), PrincipalAngle.TryCreate(Radian.HalfPi, out var right) ? right : default, mm(250), mm(250)),
            new Distributor(table, [], mm(250)),
        ];
        // 293.15 K is 20 °C, the temperature at which the density used for the expected values
        // holds.
        var temperature = Temperature.CreateOrThrow(ValueObjectsAccess.Kelvin.FromKelvin(293.15));
        // Every element sees the same segment: 5 m/s, 0.2 m³/s, supply.
        var parameters = new VentilationSegmentParameters(Speed.CreateOrThrow(5.0.FromMeterPerSecond()), temperature,
            VolumetricFlow.CreateOrThrow(0.2.FromCubicMeterPerSecond()), VentilationSystemType.Supply);

        var losses = network.Select(facade =>
        {
            var start = ConnectionPointKind.Equipment(ConnectionPointTag.TrunkStartPoint);
            // The item has no children and runs from trunk start to trunk end, so each element is
            // calculated alone in one direction.
            var item = new DirectedConnectionTreeItem(new ConnectionTreeItem(facade, [], default), start,
                ConnectionPointKind.Equipment(ConnectionPointTag.TrunkEndPoint));
            // Single throws when no calculator or more than one calculator accepts the facade, so
            // the calculators must cover each equipment kind exactly once.
            Assert.True(calculators.Single(c => c.FamilyFacadeType.IsInstanceOfType(facade))
                .TryCalculatePressureLoss(item, parameters, new Dictionary<ConnectionPointTag, NeighborElementParameters>(), temperature, out Pascal loss));
            // For the duct: L/d = 10 / 0.25 = 40, and 0.0206 × 40 × 15.05 Pa ≈ 12.40 Pa. The enter
            // contributes 0.
            return loss.ValueInPascal();
        }).ToList();

        // ρ = 1.204 kg/m³ at 20 °C, ρv²/2 = 15.05 Pa; the duct's Altshul λ = 0.0206 over L/d = 40; the 90° bend's ζ = 0.255; the table at 0.2 m³/s.
        Assert.Equal(new[] { 0, 12.40, 3.83, 40 }, losses.Select(l => Math.Round(l, 2)));
    }

    /// <summary>
    /// The common members every equipment facade needs: a default family id and an identity
    /// transformation.
    /// </summary>
    private abstract record Facade
    {
        public FamilyId FamilyId => default;
        public TransformationMatrix Transformation => TransformationMatrix.Identity;
    }

    private sealed record Enter : Facade, ISystemEnterVentilationEquipment
    {
        public VentilationSystemType SystemType => VentilationSystemType.Supply;
        public Speed MaxSpeed => default;
        public Temperature AirTemperature => default;
        public Length EquivalentDiameter => default;
        public IReadOnlyList<SpeedColorPair> ColorTable => [];
    }

    private sealed record Duct(Length EquivalentDiameter, Length AbsoluteRoughness, Distance Length) : Facade, ILinearVentilationEquipment;

    private sealed record Bend(Length RoundingRadius, PrincipalAngle Angle, Length ProfileHeight, Length ProfileWidth)
        : Facade, IDuctBendVentilationEquipment;

    private sealed record Distributor(IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependenceInflow,
        IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependenceExhaust, Length EquivalentDiameter)
        : Facade, IAirDistributorEquipment;

    /// <summary>
    /// Removes the test's temp folder only when it was created.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
