/*
 * Gives the base calculator a system entry's one connection point, placed at the collected
 * transformation's origin, and a zero length for any tag pair. The facade is not read by either
 * method.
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

/// <summary>
/// A system entry has only a trunk point, so no run passes through it and its length is zero.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationSystemEnterPointsProvider : EquipmentConnectionPointsCalculator<ISystemEnterVentilationEquipment>
{
    /// <summary>
    /// The set holds one tag, so it matches the one point that GetPoints builds.
    /// </summary>
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// The point is local (0, 0, 0) moved by the transformation, so it lands on its origin.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(ISystemEnterVentilationEquipment facade,
        in TransformationMatrixStruct collectedTransformation) =>
        [LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkStartPoint, Meter.Zero, Meter.Zero)];

    /// <summary>
    /// No tag is checked, so each pair, equal or not, returns zero.
    /// </summary>
    protected override Distance GetLength(ISystemEnterVentilationEquipment facade,
        ConnectionPointTag startTag, ConnectionPointTag endTag) => Distance.Zero;
}
