/*
 * Gives the base calculator a plug's single connection point and a zero length. Neither method
 * reads the facade, so the point depends only on the collected transformation.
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
/// A plug has only a trunk point, so its length is always zero.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationPlugPointsProvider : EquipmentConnectionPointsCalculator<IPlugVentilationEquipment>
{
    /// <summary>
    /// The set holds one tag, matching the one point that GetPoints returns.
    /// </summary>
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// Local (0, 0, 0) is transformed, so the point sits at the placement's origin.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(IPlugVentilationEquipment facade,
        in TransformationMatrixStruct collectedTransformation) =>
        [LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkStartPoint, Meter.Zero, Meter.Zero)];

    /// <summary>
    /// Both tags are ignored, so every pair, equal or not, yields zero.
    /// </summary>
    protected override Distance GetLength(IPlugVentilationEquipment facade,
        ConnectionPointTag startTag, ConnectionPointTag endTag) => Distance.Zero;
}
