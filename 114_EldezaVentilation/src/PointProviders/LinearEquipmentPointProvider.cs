using System.Collections.Generic;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

#nullable enable

namespace Eldeza.Ventilation.PointProviders;

/// <summary>
/// Holds the point tags that fixtures and linear ducts share, so the two providers always report
/// the same pair of points.
/// </summary>
internal static class LinearEquipmentPointProvider
{
    internal static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.TrunkStartPoint, ConnectionPointTag.TrunkEndPoint);

    /// <summary>
    /// The trunk start at the placement's origin, the trunk end the length further along its X axis.
    /// </summary>
    internal static List<EquipmentConnectionPoint> GetPoints(in TransformationMatrixStruct transformation, Distance length) =>
        [Point(transformation, ConnectionPointTag.TrunkStartPoint, Meter.Zero, Meter.Zero),
         Point(transformation, ConnectionPointTag.TrunkEndPoint, length.Meter, Meter.Zero)];

    /// <summary>
    /// The point of a family lying at (x, y) of its own axes, placed by the transformation.
    /// </summary>
    internal static EquipmentConnectionPoint Point(in TransformationMatrixStruct transformation, ConnectionPointTag tag, Meter x, Meter y) =>
        new(tag, transformation.Transform(new Position3D(x, y, Meter.Zero)));
}
