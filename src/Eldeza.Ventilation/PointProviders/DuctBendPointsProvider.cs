/*
 * Places the two ends of a duct bend: the start at the origin of its collected placement, and the
 * end on a circular arc. It gives the arc's length as the bend's length.
 */
using System;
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
internal sealed class DuctBendPointsProvider : EquipmentConnectionPointsCalculator<IDuctBendVentilationEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint, ConnectionPointTag.TrunkEndPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// The end lies on the arc of the rounding radius that turns by the bend's angle from the trunk point's X axis.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(IDuctBendVentilationEquipment family,
        in TransformationMatrixStruct collectedTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // The family's angle is converted to Angle to get the radians that the trigonometric calls
        // below need.
        var angle = ((Angle)family.Angle).Radians;
        // The end is at (R·sin θ, R·(1 − cos θ)) in local axes. For example, R 0.5 m and θ 90°
        // give (0.5, 0.5).
        return [LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkStartPoint, Meter.Zero, Meter.Zero),
                LinearEquipmentPointProvider.Point(collectedTransformation, ConnectionPointTag.TrunkEndPoint,
                    family.RoundingRadius * Math.Sin(angle), family.RoundingRadius * (1 - Math.Cos(angle)))];
    }
    protected override Distance GetLength(IDuctBendVentilationEquipment family,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // π·R·(θ/π) equals R·θ, the arc length. With R 0.5 m and θ 90°, it is about 0.785 m. The
        // tags do not enter the result.
        return Distance.CreateOrThrow(Math.PI * family.RoundingRadius * (family.Angle / Angle.Pi));
    }
}
