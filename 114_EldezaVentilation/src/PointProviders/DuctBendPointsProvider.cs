using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PointProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DuctBendPointsProvider : EquipmentConnectionPointsCalculator<IDuctBendVentilationEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.Trunk, ConnectionPointTag.End);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;
    /// <summary>
    /// Arc length of the bend: the radius times the angle in radians. For example, a 90° bend with
    /// a radius of 0.2 m gives π·0.2·0.5 ≈ 0.314 m. The tags are ignored, so even equal tags return
    /// the full arc.
    /// </summary>
    protected override Distance GetLength(IDuctBendVentilationEquipment family,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        return Distance.CreateOrThrow(Math.PI * family.RoundingRadius * (family.Angle / PrincipalAngle.Pi));
    }
}
