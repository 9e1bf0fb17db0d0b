/*
 * Gives an IDuckVentilationEquipment facade two connection points: a trunk start at the origin of
 * its collected placement, and a trunk end offset from it.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Ventilation.PointProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DuckPointsProvider : EquipmentConnectionPointsCalculator<IDuckVentilationEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint, ConnectionPointTag.TrunkEndPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// The end lies the duck's length along and its shift across from the trunk point.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(IDuckVentilationEquipment family,
        in TransformationMatrixStruct collectedTransformation)
    {
        // A null facade is rejected here, before any point is built.
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // Points come back in tag order, start then end. For example, length 1.2 m and shift 0.3 m
        // put the end at local (1.2, 0.3) before the transformation is applied.
        return [LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkStartPoint, Meter.Zero, Meter.Zero),
                LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkEndPoint, family.Length.Meter, family.Shift.Meter)];
    }
}
