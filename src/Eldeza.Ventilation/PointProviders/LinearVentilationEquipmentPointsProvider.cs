/*
 * Gives linear ventilation equipment a straight run of two points and measures between them. The
 * trunk start sits at the collected placement's origin, and the trunk end lies the equipment's
 * length along local X.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.PointProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LinearVentilationEquipmentPointsProvider : EquipmentConnectionPointsCalculator<ILinearVentilationEquipment>
{
    /// <summary>
    /// This is the shared tag set of trunk start and trunk end.
    /// </summary>
    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => LinearEquipmentPointProvider.PointTags;
    protected override List<EquipmentConnectionPoint> GetPoints(ILinearVentilationEquipment family,
        in TransformationMatrixStruct collectedTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // The facade holds no placement of its own: the collected one places the points.
        return LinearEquipmentPointProvider.GetPoints(collectedTransformation, family.Length);
    }

    protected override Distance GetLength(ILinearVentilationEquipment family,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // With only the two trunk tags, two distinct tags are always the two ends, so the result
        // is the full length. The same tag twice gives zero. For example, a 3 m duct gives 3 m
        // from start to end.
        return startTag == endTag ? Distance.Zero : family.Length;
    }
}
