/*
 * Places the four connection points of a cross fitting: a trunk along the local X axis, with two
 * branches leaving it at one intersection. It also measures the path length between any two of
 * these points. Each length runs through the intersection: the distance from each tag to the
 * intersection is looked up, and the two are added.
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
internal sealed class CrossVentilationEquipmentPointsProvider : EquipmentConnectionPointsCalculator<ICrossVentilationEquipment>
{
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.FirstBranchPoint, ConnectionPointTag.SecondBranchPoint,
            ConnectionPointTag.TrunkStartPoint, ConnectionPointTag.TrunkEndPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    /// <summary>
    /// The trunk runs along the X axis; the branches leave it at the intersection, the first turned by the branch angle, the second opposite.
    /// </summary>
    protected override List<EquipmentConnectionPoint> GetPoints(ICrossVentilationEquipment family,
        in TransformationMatrixStruct collectedTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // Two branch tags are passed, so the second branch points a half turn from the first. For
        // example, trunk 2 m, intersection 0.8 m, branch 0.5 m and angle 90° give branch points
        // near (0.8, 0.5) and (0.8, −0.5). These follow the trunk start and trunk end.
        return LinearEquipmentPointProvider.GetPoints(collectedTransformation, family.TrunkLength, family.DistanceToIntersection,
            family.BranchLength, family.BranchAngle, ConnectionPointTag.FirstBranchPoint, ConnectionPointTag.SecondBranchPoint);
    }

    protected override Distance GetLength(ICrossVentilationEquipment family,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // Without this check, a branch tag paired with itself would count its branch twice.
        if (startTag == endTag) return Distance.Zero;
        // With the numbers above, trunk start to first branch is 0.8 + 0.5 = 1.3 m, and first
        // branch to second branch is 1 m.
        return GetDistanceToIntersection(family, startTag) + GetDistanceToIntersection(family, endTag);
    }

    private static Distance GetDistanceToIntersection(ICrossVentilationEquipment cross, ConnectionPointTag tag)
    {
        switch (tag)
        {
            case ConnectionPointTag.FirstBranchPoint:
            case ConnectionPointTag.SecondBranchPoint:
                return (Distance)cross.BranchLength;
            case ConnectionPointTag.TrunkStartPoint:
                return cross.DistanceToIntersection;
            case ConnectionPointTag.TrunkEndPoint:
                // Abs keeps the value non-negative when the intersection lies past the trunk
                // length. For example, trunk 1 m and intersection 1.5 m give 0.5 m.
                return Distance.CreateOrThrow(Meter.Abs(cross.TrunkLength.Meter - cross.DistanceToIntersection.Meter));
            default:
                throw new ArgumentOutOfRangeException(nameof(tag), tag, null);
        }
    }
}
