using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.ConnectionTree;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.Reactors;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Ventilation reactors (108): the colours a duct network's elements take from their speeds by the system enter's table.
/// The controller that joins them to the router pipeline is out (its main line finder's lengths provider is in no folder).
/// </summary>
public sealed class VentilationReactorsTests
{
    private class Part(params (double X, double Y)[] points) : IVentilationEquipmentForCalculations
    {
        public FamilyId FamilyId { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public ProductInstanceId Id { get; } = new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));
        public List<EquipmentConnectionPoint> Points => points.Select((p, i) => new EquipmentConnectionPoint((ConnectionPointTag)i, At(p.X, p.Y))).ToList();
    }

    private sealed class Enter() : Part((0, 0)), ISystemEnterVentilationEquipment
    {
        public VentilationSystemType SystemType => default;
        public Speed MaxSpeed => Of(10);
        public Temperature AirTemperature => default;
        public Length EquivalentDiameter => default;
        public IReadOnlyList<SpeedColorPair> ColorTable { get; } = [new(Of(0), Green), new(Of(5), Red), new(Of(10), Red)];
    }

    private sealed class Points : IConcurrentEquipmentConnectionPointsProvider
    {
        public bool TryGetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation, out List<EquipmentConnectionPoint> points)
        {
            points = ((Part)facade).Points;
            return true;
        }

        public List<EquipmentConnectionPoint> GetPointsOrThrow(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation) => ((Part)facade).Points;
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
        var trees = new ConnectionTreeBuilder<IVentilationEquipmentForCalculations, ISystemEnterVentilationEquipment>(new Points()).Build(
            parts.Select(p => new InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>(p, p.Id,
                new TransformationMatrix(At(0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1)))).ToList(),
            ConstantDictionary<ProductInstanceId, SurfaceIncutPoints>.Empty);
        var calculator = new ColorByVelocityCalculator();

        var before = calculator.Calculate(trees.GoodRoots, new Dictionary<ProductInstanceId, Speed> { [enter.Id] = Of(1), [duct.Id] = Of(3), [end.Id] = Of(3) });
        var after = calculator.Calculate(trees.GoodRoots, new Dictionary<ProductInstanceId, Speed> { [enter.Id] = Of(1), [duct.Id] = Of(6) });

        Assert.Equal(Green, before[duct.Id]);
        Assert.Equal(Red, after[duct.Id]);
        Assert.False(after.ContainsKey(end.Id));
    }
}
