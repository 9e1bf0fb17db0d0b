/*
 * Builds small ventilation networks from local facade types and runs two reactor calculations over
 * them. The first test turns parts into connection trees through ConnectionTreeBuilder, using the
 * Points provider to read each part's points, then colours the tree by speeds with
 * ColorByVelocityCalculator. The second test gives a placed duct and one round connection to
 * ConcurrentCrossSectionAreasCalculator and checks which point gets a cross section and what its
 * area is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.ConnectionTree;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.Descriptions;
using Eldeza.Ventilation.PointProviders;
using Eldeza.Ventilation.Reactors;
using Eldeza.Ventilation.Reactors.AreaCalculators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Ventilation reactors (Eldeza.Ventilation.Reactors): the colours a duct network's elements take from their speeds by the system enter's table.
/// The cross sections the speeds are taken at: where the network's connection points meet the equipment's.
/// </summary>
public sealed class VentilationReactorsTests
{
    /// <summary>
    /// One connection point is made for each coordinate pair and tagged by its index cast to
    /// ConnectionPointTag. The random ids make each Part a separate key in the speed dictionaries.
    /// </summary>
    private class Part(params (double X, double Y)[] points) : IVentilationEquipmentForCalculations
    {
        public FamilyId FamilyId { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public ProductInstanceId Id { get; } = new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));
        /// <summary>
        /// A new list is built on every read. Coordinates shared between parts, such as (1,0) on
        /// the duct and on the end, are where the test's parts meet.
        /// </summary>
        public List<EquipmentConnectionPoint> Points => points.Select((p, i) => new EquipmentConnectionPoint((ConnectionPointTag)i, At(p.X, p.Y))).ToList();
        public TransformationMatrix Transformation => TransformationMatrix.Identity;
    }

    /// <summary>
    /// The enter has a single point at the origin, the same point as the duct's first one.
    /// </summary>
    private sealed class Enter() : Part((0, 0)), ISystemEnterVentilationEquipment
    {
        public VentilationSystemType SystemType => default;
        public Speed MaxSpeed => Of(10);
        public Temperature AirTemperature => default;
        public Length EquivalentDiameter => default;
        /// <summary>
        /// Under this table the test expects a speed of 3 to come out green and a speed of 6 red.
        /// </summary>
        public IReadOnlyList<SpeedColorPair> ColorTable { get; } = [new(Of(0), Green), new(Of(5), Red), new(Of(10), Red)];
    }

    private sealed class Points : IConcurrentEquipmentConnectionPointsProvider
    {
        /// <summary>
        /// Both lookups ignore the transformation and cast the facade to Part, so only Part
        /// instances may be passed; positions come straight from the part's coordinates.
        /// </summary>
        public bool TryGetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation, out List<EquipmentConnectionPoint> points)
        {
            points = ((Part)facade).Points;
            return true;
        }

        public List<EquipmentConnectionPoint> GetPointsOrThrow(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation) => ((Part)facade).Points;

        /// <summary>
        /// Tree building is expected never to call this; if it does, the exception fails the test.
        /// </summary>
        public Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<ConnectionPointTag> GetConnectionPointTagsOrThrow(System.Type familyFacadeType) =>
            throw new System.InvalidOperationException("The connection trees read no tags by facade type.");
    }

    private static readonly Color Green = Color.FromSRgb(0, 255, 0, 255);
    private static readonly Color Red = Color.FromSRgb(255, 0, 0, 255);

    private static Speed Of(double value) => Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(value));

    private static Position3D At(double x, double y) => new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));

    [Fact]
    public void A_duct_whose_speed_changes_is_coloured_again_and_nothing_below_an_element_without_speed()
    {
        var enter = new Enter();
        var duct = new Part((0, 0), (1, 0));
        var end = new Part((1, 0), (2, 0));
        Part[] parts = [enter, duct, end];
        // Every instance gets the same identity-axis matrix at the origin, and the map of surface
        // incut points is empty.
        var trees = new ConnectionTreeBuilder<IVentilationEquipmentForCalculations, ISystemEnterVentilationEquipment>(new Points()).Build(
            parts.Select(p => new InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>(p, p.Id,
                new TransformationMatrix(At(0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1)))).ToList(),
            ConstantDictionary<ProductInstanceId, SurfaceIncutPoints>.Empty);
        var calculator = new ColorByVelocityCalculator();

        // In the first call every part has a speed, and the duct's 3 m/s makes it green.
        var before = calculator.Calculate(trees.GoodRoots, new Dictionary<ProductInstanceId, Speed> { [enter.Id] = Of(1), [duct.Id] = Of(3), [end.Id] = Of(3) });
        // The second call raises the duct to 6 m/s, which colours it red, and leaves the end out
        // of the speed map, so the result has no entry for the end at all rather than a default
        // colour.
        var after = calculator.Calculate(trees.GoodRoots, new Dictionary<ProductInstanceId, Speed> { [enter.Id] = Of(1), [duct.Id] = Of(6) });

        Assert.Equal(Green, before[duct.Id]);
        Assert.Equal(Red, after[duct.Id]);
        Assert.False(after.ContainsKey(end.Id));
    }

    private sealed record Matrix(TransformationMatrix Transformation) : IGlobalTransformationMatrix
    {
        public FamilyId FamilyId => default;
    }

    /// <summary>
    /// An elliptical profile whose Height equals its Width is a circle of that diameter; with 0.2 m
    /// the expected area is π·0.1² = π·0.01 m².
    /// </summary>
    private sealed record Round(Length Width) : ISpaceConnectionPoint
    {
        public FamilyId FamilyId => default;
        public PipeProfileType Profile => PipeProfileType.Ellipse;
        public Length Height => Width;
        public uint AlignmentSlotCount => 0;
    }

    private sealed record Connection(ProductInstanceId Id, IGlobalTransformationMatrix GlobalTransformationMatrix, ISpaceConnectionPoint ConnectionPoint)
        : IGlobalInstanceWithConnectionDescription;

    /// <summary>
    /// Diameter and roughness stay default; the expected area comes from the connection's profile,
    /// not from these.
    /// </summary>
    private sealed record Duct(Distance Length) : ILinearVentilationEquipment
    {
        public FamilyId FamilyId => default;
        public TransformationMatrix Transformation => TransformationMatrix.Identity;
        public Length EquivalentDiameter => default;
        public Length AbsoluteRoughness => default;
    }

    private sealed record Instance(ProductInstanceId Id, IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment,
        IGlobalTransformationMatrix TransformationMatrix) : IInstanceWithTransformedVentilationEquipment;

    [Fact]
    public void A_duct_has_the_cross_section_of_the_connection_at_its_start_and_none_at_an_end_no_connection_meets()
    {
        // The calculator finds the duct's points through a provider that knows only linear
        // equipment.
        var calculator = new ConcurrentCrossSectionAreasCalculator(new ConcurrentEquipmentConnectionPointsProvider([new LinearVentilationEquipmentPointsProvider()]));
        // The same matrix, moved to (1,0,0) with identity axes, places both the instance and the
        // connection, so the connection sits at the instance's origin.
        var placed = new Matrix(new TransformationMatrix(At(1, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1)));
        var connections = new[] { new Connection(default, placed, new Round(Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(0.2)))) };

        var areas = calculator.CalculateAreas(new Instance(default, [new Duct(Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2)))], placed), connections);

        // Only one area comes back, tagged TrunkStartPoint; the trunk end, 2 m along the duct,
        // meets no connection and gets none.
        Assert.Equal(ConnectionPointTag.TrunkStartPoint, Assert.Single(areas).Tag);
        Assert.Equal(Math.PI * 0.01, ValueObjectsAccess.SquareMeter.ValueInSquareMeter(areas[0].CrossSectionArea.SquareMeter), 9);
    }
}
