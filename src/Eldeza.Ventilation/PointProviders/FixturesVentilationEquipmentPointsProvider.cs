/*
 * Gives fixtures ventilation equipment the shared straight-run points and reports its length as
 * the length. The trunk start sits at the placement origin, and the trunk end lies that length
 * along local X.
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
internal sealed class FixturesVentilationEquipmentPointsProvider : EquipmentConnectionPointsCalculator<IFixturesVentilationEquipment>
{
    /// <summary>
    /// Reuses the linear tag set, which lists the trunk start and the trunk end.
    /// </summary>
    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => LinearEquipmentPointProvider.PointTags;
    protected override List<EquipmentConnectionPoint> GetPoints(IFixturesVentilationEquipment family,
        in TransformationMatrixStruct collectedTransformation)
    {
        // A null facade is rejected before its length is read.
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // The facade holds no placement of its own: the collected one places the points.
        return LinearEquipmentPointProvider.GetPoints(collectedTransformation, family.Length);
    }

    protected override Distance GetLength(IFixturesVentilationEquipment family,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        // The tags are not read; the result is the facade's length for every pair.
        return family.Length;
    }
}
