/*
 * Computes the cross-section areas at an equipment instance's connection points where a network
 * connection sits in the same place. The provider places the points of the instance's first
 * ventilation equipment using the instance's transformation. Each point is matched to a connection
 * whose global translation equals the point's position within Meter.Epsilon. Its area is then
 * computed from that connection's profile, width and height, and tagged with the point's tag.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.Geometry;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Ventilation.Descriptions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.Reactors.AreaCalculators;

/// <summary>
/// Сечение точки оборудования — площадь профиля точки подключения, стоящей в том же месте.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCrossSectionAreasCalculator : IConcurrentCrossSectionAreasCalculator
{
    private readonly IConcurrentEquipmentConnectionPointsProvider _connectionPointsProvider;

    public ConcurrentCrossSectionAreasCalculator(IConcurrentEquipmentConnectionPointsProvider connectionPointsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        _connectionPointsProvider = connectionPointsProvider;
    }

    public IReadOnlyList<TaggedCrossSectionArea> CalculateAreas(IInstanceWithTransformedVentilationEquipment instance,
        IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> connections)
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(connections);
        var areas = new List<TaggedCrossSectionArea>();
        // When the provider yields no points, the empty list is returned.
        if (!_connectionPointsProvider.TryGetPoints(instance.VentilationEquipment[0], instance.TransformationMatrix.Transformation.AsStruct(),
                out var points))
        {
            return areas;
        }

        foreach (var point in points)
        {
            // When several connections share a position, the first one wins. A point with no match
            // adds nothing, so the result can be shorter than the point list.
            var connection = connections.FirstOrDefault(c =>
                c.GlobalTransformationMatrix.Transformation.Translation.Equals(point.Position, Meter.Epsilon));
            if (connection is not null)
            {
                var connectionPoint = connection.ConnectionPoint;
                // The size comes from the connection's profile, while the tag comes from the
                // equipment point.
                areas.Add(new TaggedCrossSectionArea(
                    AreaCalculator.CalculateArea(connectionPoint.Profile, connectionPoint.Width, connectionPoint.Height), point.Tag));
            }
        }

        return areas;
    }
}
