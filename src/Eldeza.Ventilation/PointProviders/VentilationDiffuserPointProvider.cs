/*
 * Gives the base calculator a diffuser's connection points and length. GetPoints places two points
 * through the shared linear helper, and GetLength reads the facade's length.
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

/// <summary>
/// A diffuser runs from its input to its low point; its full length is returned regardless of the
/// tags, including when they are equal.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationDiffuserPointProvider : EquipmentConnectionPointsCalculator<IDiffuserVentilationEquipment>
{
    /// <summary>
    /// Holds the same two tags that the linear helper's GetPoints emits, so the reported tags match
    /// the returned points.
    /// </summary>
    private static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint, ConnectionPointTag.TrunkEndPoint);

    public override ConstantSet<ConnectionPointTag> ConnectionPointTags => PointTags;

    protected override List<EquipmentConnectionPoint> GetPoints(IDiffuserVentilationEquipment facade,
        in TransformationMatrixStruct collectedTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));
        // The start lands on the transformation's origin and the end lands Length further along
        // its X axis. For example, 0.4 m puts the end 0.4 m from the start.
        return LinearEquipmentPointProvider.GetPoints(collectedTransformation, facade.Length);
    }

    protected override Distance GetLength(IDiffuserVentilationEquipment facade,
        ConnectionPointTag startTag, ConnectionPointTag endTag)
    {
        Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));
        return facade.Length;
    }
}
