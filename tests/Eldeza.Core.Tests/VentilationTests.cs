/*
 * Exercises the pressure-loss calculators, the resistance-coefficient calculators and the
 * connection point providers on local facade records built by small helpers. A
 * DirectedConnectionTreeItem says through which points the flow enters and leaves. A segment
 * carries 5 m/s, 293.15 K air, 0.2 m³/s and a system type. The neighbour map holds the speed and
 * flow at each tag, and the calculators read all three together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ConnectionTree;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.PointProviders;
using Eldeza.Ventilation.PressureLossCalculators;
using Eldeza.Ventilation.ResistanceCoefficientCalculators;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Xunit;
using Tag = Eldeza.HVAC.ValueObjects.ConnectionPointTag;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Ventilation: the rules the pressure loss calculators rest on: loss tables, split fittings by system type, friction.
/// </summary>
public sealed class VentilationTests
{
    private static readonly Temperature Warm = Temperature.CreateOrThrow(ValueObjectsAccess.Kelvin.FromKelvin(293.15));

    [Fact]
    public void A_loss_table_answers_at_its_points_and_nothing_beyond_them_or_for_a_repeated_flow()
    {
        // Two points: 0.1 m³/s at 20 Pa and 0.3 m³/s at 60 Pa.
        var table = Table((0.1, 20), (0.3, 60));

        // A flow equal to a table point returns that point's pressure. At 0.4, past the last
        // point, the call fails and the out value is zero. A table with two points at the same
        // flow of 0.1 also fails, even at that flow.
        Assert.True(PressureLossCalculatorByVolumetricFlowPressureDependence.TryCalculatePressureLoss(table, Flow(0.1), out Pascal atPoint));
        Assert.Equal(20, atPoint.ValueInPascal(), 6);
        Assert.False(PressureLossCalculatorByVolumetricFlowPressureDependence.TryCalculatePressureLoss(table, Flow(0.4), out Pascal beyond));
        Assert.Equal(Pascal.Zero, beyond);
        Assert.False(PressureLossCalculatorByVolumetricFlowPressureDependence.TryCalculatePressureLoss(Table((0.1, 20), (0.1, 30)), Flow(0.1), out _));
    }

    [Fact]
    public void An_air_distributor_reads_its_exhaust_table_for_exhaust_and_refuses_an_injection_system()
    {
        // The inflow table is the first argument and the exhaust table the second. The segment's
        // 0.2 m³/s lies halfway between 0.1 and 0.3, and the expected 20 Pa lies halfway between
        // the exhaust table's 10 and 30 Pa.
        var distributor = new Distributor(Table((0.1, 20), (0.3, 60)), Table((0.1, 10), (0.3, 30)));
        var calculator = new AirDistributorEquipmentPressureLossCalculator();

        Assert.True(calculator.TryCalculatePressureLoss(Item(distributor, Tag.TrunkStartPoint, Tag.TrunkEndPoint), Segment(VentilationSystemType.Exhaust),
            new Dictionary<Tag, NeighborElementParameters>(), Warm, out Pascal loss));
        Assert.Equal(20, loss.ValueInPascal(), 6);
        // An injection system makes the distributor throw instead of returning false.
        Assert.Throws<ArgumentOutOfRangeException>(() => calculator.TryCalculatePressureLoss(Item(distributor, Tag.TrunkStartPoint, Tag.TrunkEndPoint),
            Segment(VentilationSystemType.Injection), new Dictionary<Tag, NeighborElementParameters>(), Warm, out _));
    }

    [Fact]
    public void A_tee_passed_straight_by_decelerating_supply_takes_the_speed_drop_squared_and_without_its_neighbours_no_loss()
    {
        var calculator = new TeeVentilationEquipmentResistanceCoefficientCalculator();
        var item = Item(Tee(), Tag.TrunkStartPoint, Tag.TrunkEndPoint);
        // The flow enters at the trunk start at 10 m/s and leaves at the trunk end at 5 m/s, so
        // the speed halves across the tee, and 0.5² gives the expected 0.25 for supply.
        var neighbours = new Dictionary<Tag, NeighborElementParameters> { [Tag.TrunkStartPoint] = Neighbour(10, 0.2), [Tag.TrunkEndPoint] = Neighbour(5, 0.1) };

        Assert.True(calculator.TryCalculate(item, Segment(VentilationSystemType.Supply), neighbours, out double coefficient));
        Assert.Equal(0.25, coefficient, 6);
        // Without the trunk end's neighbour, the pressure-loss calculator that wraps the
        // coefficient calculator fails and reports a loss of zero.
        neighbours.Remove(Tag.TrunkEndPoint);
        Assert.False(new TeeVentilationEquipmentPressureLossCalculator(calculator)
            .TryCalculatePressureLoss(item, Segment(VentilationSystemType.Supply), neighbours, Warm, out Pascal loss));
        Assert.Equal(Pascal.Zero, loss);
    }

    [Fact]
    public void Exhaust_joining_a_tee_from_the_trunk_end_is_rated_against_the_mixing_speed()
    {
        // The item runs from the trunk start to the first branch; the branch's 0.1 m³/s and the
        // trunk end's 0.2 m³/s add up to the trunk start's 0.3.
        var neighbours = new Dictionary<Tag, NeighborElementParameters>
        {
            [Tag.TrunkStartPoint] = Neighbour(6, 0.3), [Tag.TrunkEndPoint] = Neighbour(4, 0.2), [Tag.FirstBranchPoint] = Neighbour(3, 0.1),
        };

        Assert.True(new TeeVentilationEquipmentResistanceCoefficientCalculator().TryCalculate(Item(Tee(), Tag.TrunkStartPoint, Tag.FirstBranchPoint),
            Segment(VentilationSystemType.Exhaust), neighbours, out double coefficient));
        // Mixing speed 0.2/0.3·4 (the branch at 90° adds nothing): (3/6)² − (8/3/6)² + ½(1 − 8/3/6).
        Assert.Equal(0.330247, coefficient, 6);
    }

    [Fact]
    public void Without_a_friction_coefficient_a_duct_has_no_coefficient_but_a_bend_counts_zero()
    {
        var air = new AirParametersCalculator();
        // The segment record is copied with only its speed changed to zero.
        var still = Segment(VentilationSystemType.Supply) with { AirSpeed = Speed.Zero };
        var none = new Dictionary<Tag, NeighborElementParameters>();

        // The duct has no friction coefficient at zero speed and fails. The bend, with a 250 mm
        // radius, a 90° angle and a 250×250 mm profile, still succeeds with a coefficient of 0.
        Assert.False(new LinearVentilationEquipmentResistanceCoefficientCalculator(air)
            .TryCalculate(Item(new Duct(Mm(250), Mm(0.1), Distance.CreateOrThrow(10.0.FromMeter())), Tag.TrunkStartPoint, Tag.TrunkEndPoint), still, none, out _));
        Assert.True(new DuctBendResistanceCoefficientCalculator(air)
            .TryCalculate(Item(new Bend(Mm(250), Right(), Mm(250), Mm(250)), Tag.TrunkStartPoint, Tag.TrunkEndPoint), still, none, out double bend));
        Assert.Equal(0, bend);
    }

    [Fact]
    public void A_pass_through_a_surface_incut_point_has_no_coefficient()
    {
        // The flow enters through a surface incut point instead of an equipment point; the
        // neighbour map is also empty.
        var item = new DirectedConnectionTreeItem(new ConnectionTreeItem(Tee(), [], default),
            ConnectionPointKind.SurfaceIncut, ConnectionPointKind.Equipment(Tag.TrunkEndPoint));

        Assert.False(new TeeVentilationEquipmentResistanceCoefficientCalculator().TryCalculate(item, Segment(VentilationSystemType.Supply),
            new Dictionary<Tag, NeighborElementParameters>(), out _));
    }

    [Fact]
    public void A_tee_is_measured_through_its_intersection_with_its_branch_turned_by_its_angle_and_a_family_without_calculator_has_no_length()
    {
        var provider = new ConcurrentEquipmentConnectionPointsProvider([new LinearVentilationEquipmentPointsProvider(), new TeeVentilationEquipmentPointsProvider()]);
        // The branch point is expected at (0.5, 0.3): the intersection 0.5 m along the trunk, then
        // the 300 mm branch turned by 90°.
        var branch = provider.GetPointsOrThrow(Tee(), TransformationMatrixStruct.Identity).Single(p => p.Tag == Tag.FirstBranchPoint).Position;

        // From the trunk end at 1.0 m back to the intersection at 0.5 m is 0.5 m, and the branch
        // adds 0.3 m, giving 0.8 m. The straight line would be about 0.583 m.
        Assert.True(provider.TryGetLength(Tee(), Tag.TrunkEndPoint, Tag.FirstBranchPoint, out var length));
        Assert.Equal(0.8, ValueObjectsAccess.Meter.ValueInMeter(length.Meter), 6);
        Assert.Equal((0.5, 0.3), (Math.Round(ValueObjectsAccess.Meter.ValueInMeter(branch.X), 6), Math.Round(ValueObjectsAccess.Meter.ValueInMeter(branch.Y), 6)));
        // No points provider for bends is registered here, so their length cannot be found.
        Assert.False(provider.TryGetLength(new Bend(Mm(250), Right(), Mm(250), Mm(250)), Tag.TrunkStartPoint, Tag.TrunkEndPoint, out _));
    }

    private static Length Mm(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

    private static PrincipalAngle Right() => PrincipalAngle.TryCreate(Radian.HalfPi, out var angle) ? angle : default;

    private static VolumetricFlow Flow(double value) => VolumetricFlow.CreateOrThrow(value.FromCubicMeterPerSecond());

    private static NeighborElementParameters Neighbour(double speed, double flow) => new(Speed.CreateOrThrow(speed.FromMeterPerSecond()), Flow(flow));

    /// <summary>
    /// Each pair is a flow in m³/s and a pressure in Pa; the list keeps the given order.
    /// </summary>
    private static List<VolumetricFlowPressurePair> Table(params (double Flow, double Pascal)[] points) =>
        points.Select(p => new VolumetricFlowPressurePair(Flow(p.Flow), Pressure.CreateOrThrow(p.Pascal.FromPascal()))).ToList();

    private static VentilationSegmentParameters Segment(VentilationSystemType systemType) =>
        new(Speed.CreateOrThrow(5.0.FromMeterPerSecond()), Warm, Flow(0.2), systemType);

    /// <summary>
    /// The item has no children, and the flow enters and leaves through the two given equipment
    /// points.
    /// </summary>
    private static DirectedConnectionTreeItem Item(Facade facade, Tag start, Tag end) =>
        new(new ConnectionTreeItem(facade, [], default), ConnectionPointKind.Equipment(start), ConnectionPointKind.Equipment(end));

    private static TeeFacade Tee() => new(Right(), Mm(1000), Mm(300), Distance.CreateOrThrow(0.5.FromMeter()));

    /// <summary>
    /// Every test facade gets a default family id and an identity transformation, so only the
    /// members its interface adds differ between facades.
    /// </summary>
    private abstract record Facade : IVentilationEquipmentForCalculations
    {
        public FamilyId FamilyId => default;
        public TransformationMatrix Transformation => TransformationMatrix.Identity;
    }

    private sealed record TeeFacade(PrincipalAngle BranchAngle, Length TrunkLength, Length BranchLength, Distance DistanceToIntersection)
        : Facade, ITeeVentilationEquipment;

    private sealed record Duct(Length EquivalentDiameter, Length AbsoluteRoughness, Distance Length) : Facade, ILinearVentilationEquipment;

    private sealed record Bend(Length RoundingRadius, PrincipalAngle Angle, Length ProfileHeight, Length ProfileWidth)
        : Facade, IDuctBendVentilationEquipment;

    private sealed record Distributor(IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependenceInflow,
        IReadOnlyList<VolumetricFlowPressurePair> PressureLossOnVolumetricFlowDependenceExhaust)
        : Facade, IAirDistributorEquipment
    {
        public Length EquivalentDiameter => default;
    }
}
