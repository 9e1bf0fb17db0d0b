using System;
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
    /// A trunk of the given length along the X axis and branches leaving it at the intersection: the first turned by
    /// the branch angle, each next one by a half turn more.
    /// </summary>
    internal static List<EquipmentConnectionPoint> GetPoints(in TransformationMatrixStruct transformation, Length trunkLength,
        Distance distanceToIntersection, Length branchLength, PrincipalAngle branchAngle, params ConnectionPointTag[] branchTags)
    {
        var points = GetPoints(transformation, Distance.CreateOrThrow(trunkLength.Meter));
        for (var i = 0; i < branchTags.Length; i++)
        {
            var angle = ((Angle)branchAngle).Radians + i * Math.PI;
            points.Add(Point(transformation, branchTags[i],
                distanceToIntersection.Meter + branchLength * Math.Cos(angle), branchLength * Math.Sin(angle)));
        }

        return points;
    }

    /// <summary>
    /// The point of a family lying at (x, y) of its own axes, placed by the transformation.
    /// </summary>
    internal static EquipmentConnectionPoint Point(in TransformationMatrixStruct transformation, ConnectionPointTag tag, Meter x, Meter y) =>
        new(tag, transformation.Transform(new Position3D(x, y, Meter.Zero)));
}
