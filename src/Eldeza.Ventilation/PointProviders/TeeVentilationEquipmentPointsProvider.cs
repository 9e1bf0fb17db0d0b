/*
 * Places the three connection points of a tee: a trunk along local X, and one branch leaving it at
 * the intersection, turned by the branch angle. It measures paths between these points through
 * that intersection.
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
internal sealed class TeeVentilationEquipmentPointsProvider : EquipmentConnectionPointsCalculator<ITeeVentilationEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.FirstBranchPoint, ConnectionPointTag.TrunkStartPoint, ConnectionPointTag.TrunkEndPoint);
    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// The trunk runs along the X axis; a branch leaves it at the intersection, turned by the branch angle.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(ITeeVentilationEquipment family,
        in TransformationMatrixStruct collectedTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // Points come back as trunk start, trunk end, then the branch. For example, trunk 1.5 m,
        // intersection 0.6 m, branch 0.4 m and angle 90° put the branch near (0.6, 0.4).
        return LinearEquipmentPointProvider.GetPoints(collectedTransformation, family.TrunkLength, family.DistanceToIntersection,
            family.BranchLength, family.BranchAngle, ConnectionPointTag.FirstBranchPoint);
    }

    protected override Distance GetLength(ITeeVentilationEquipment family,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // The same tag twice yields zero. Otherwise, the branch tag paired with itself would count
        // its length twice.
        if (startTag == endTag) return Distance.Zero;
        // With the numbers above, trunk start to trunk end is 0.6 + 0.9 = 1.5 m, and branch to
        // trunk end is 0.4 + 0.9 = 1.3 m.
        return GetDistanceToIntersection(family, startTag) + GetDistanceToIntersection(family, endTag);
    }

    private static Distance GetDistanceToIntersection(ITeeVentilationEquipment family, ConnectionPointTag tag)
    {
        switch (tag)
        {
            case ConnectionPointTag.FirstBranchPoint:
                return (Distance)family.BranchLength;
            case ConnectionPointTag.TrunkStartPoint:
                return family.DistanceToIntersection;
            case ConnectionPointTag.TrunkEndPoint:
                // Abs keeps the distance non-negative if the intersection lies beyond the trunk
                // length.
                return Distance.CreateOrThrow(Meter.Abs(family.TrunkLength.Meter - family.DistanceToIntersection.Meter));
            default:
                // Any tag other than these three is rejected with an out-of-range exception.
                throw new ArgumentOutOfRangeException(nameof(tag), tag, null);
        }
    }
}
