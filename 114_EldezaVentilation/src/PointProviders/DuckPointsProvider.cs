using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Ventilation.PointProviders;

/// <summary>
/// Two points, trunk and end; the length comes from the base calculator because no override is
/// given here.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DuckPointsProvider : EquipmentConnectionPointsCalculator<IDuckVentilationEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.Trunk, ConnectionPointTag.End);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;
}
