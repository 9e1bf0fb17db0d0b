/*
 * Gives an air distributor exactly one connection point, the trunk start, placed at the origin of
 * its collected placement, and reports zero length between any tags. The two overrides fill in an
 * EquipmentConnectionPointsCalculator for air distributor facades.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PointProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AirDistributorEquipmentPointsProvider : EquipmentConnectionPointsCalculator<IAirDistributorEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// The facade is not read here. The single point is local (0, 0), mapped by the collected
    /// transformation.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(IAirDistributorEquipment facade,
        in TransformationMatrixStruct collectedTransformation) =>
        [LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkStartPoint, Meter.Zero, Meter.Zero)];

    protected override Distance GetLength(IAirDistributorEquipment facade,
        ConnectionPointTag startTag, ConnectionPointTag endTag) => Distance.Zero;
}
