namespace Eldeza.CadViewDocuments;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

internal readonly partial struct SlotViewGeometry
{
    /// <summary>
    /// The arc around <paramref name="center"/> from <paramref name="beginAngleVector"/>, turned
    /// by <paramref name="sweepAngle"/> around <paramref name="normal"/>, as evenly spaced points
    /// (the first at the arc's start, the last at its end).
    /// </summary>
    private static ConstantList<Position3D> GetPolylineInterpolation(
        in Position3D center,
        Distance radius,
        in Vector3 normal,
        in Vector3 beginAngleVector,
        Angle sweepAngle)
    {
        var radiusInMeters = ValueObjectsAccess.Meter.ValueInMeter(radius.Meter);
        var begin = beginAngleVector.Normalize();
        var side = normal.Normalize().CrossProduct(begin);

        var vertices = new Position3D[PolylineInterpolationVerticesCount];
        for (var i = 0; i < PolylineInterpolationVerticesCount; i++)
        {
            var angle = sweepAngle.Radians * i / (PolylineInterpolationVerticesCount - 1);
            var cos = Math.Cos(angle) * radiusInMeters;
            var sin = Math.Sin(angle) * radiusInMeters;

            vertices[i] = center + new SpaceVector(
                ValueObjectsAccess.Meter.FromMeter(cos * begin.X + sin * side.X),
                ValueObjectsAccess.Meter.FromMeter(cos * begin.Y + sin * side.Y),
                ValueObjectsAccess.Meter.FromMeter(cos * begin.Z + sin * side.Z));
        }

        return vertices.ToConstantList();
    }
}
