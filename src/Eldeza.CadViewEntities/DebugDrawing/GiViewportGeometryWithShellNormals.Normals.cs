/*
 * Draws triangle normals for debug display. The span overloads copy their data to arrays and defer
 * to the list-taking overloads. DrawTriangleNormal works in plain meter vectors and draws a line
 * from the centroid along the unit normal, with its length scaled from the triangle's area.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.DebugDrawing;

internal sealed partial class GiViewportGeometryWithShellNormals
{
    /// <summary>
    /// Spans cannot be stored as lists, so they are copied to arrays to reach the list overload.
    /// </summary>
    private void DrawNormals(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices) =>
        DrawNormals(vertices.ToArray(), indices.ToArray());

    private void DrawNormals(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices) =>
        DrawNormals(vertices.ToArray(), indices);

    /// <summary>
    /// Draws the triangle's normal as a line from its centroid; the inverted normal points the
    /// other way (clockwise winding).
    /// </summary>
    private void DrawTriangleNormal(in Position3D p0, in Position3D p1, in Position3D p2, bool inverted)
    {
        Vector3 edge0 = Difference(p1, p0);
        Vector3 edge1 = Difference(p2, p0);
        Vector3 normal = GetNormalizedNormalVector(edge0, edge1);
        if (normal.IsZero())
        {
            return;
        }

        normal = inverted ? -normal : normal;
        // Half the cross product's length is the triangle's area; for example, edges (1,0,0) and
        // (0,1,0) give a cross product of length 1 and an area of 0.5.
        double area = edge0.CrossProduct(edge1).Length() / 2;
        double length = ValueObjectsAccess.Meter.ValueInMeter(CalculateNormalLength(area));
        var centroid = new Position3D(
            (p0.X + p1.X + p2.X) / 3,
            (p0.Y + p1.Y + p2.Y) / 3,
            (p0.Z + p1.Z + p2.Z) / 3);
        // The unit normal times the length gives a meter offset, which is turned back into
        // position units before it is added to the centroid.
        var end = new Position3D(
            centroid.X + ValueObjectsAccess.Meter.FromMeter(normal.X * length),
            centroid.Y + ValueObjectsAccess.Meter.FromMeter(normal.Y * length),
            centroid.Z + ValueObjectsAccess.Meter.FromMeter(normal.Z * length));
        _worldGeometry.Line(centroid, end, normal);
    }

    private static Vector3 Difference(in Position3D end, in Position3D start) => new(
        ValueObjectsAccess.Meter.ValueInMeter(end.X - start.X),
        ValueObjectsAccess.Meter.ValueInMeter(end.Y - start.Y),
        ValueObjectsAccess.Meter.ValueInMeter(end.Z - start.Z));

    /// <summary>
    /// For value 5 with min 1 and max 3: Min(5,3) is 3 and Max(1,3) is 3. If min exceeds max, the
    /// result is min.
    /// </summary>
    private static Meter Clamp(Meter value, Meter min, Meter max) => Meter.Max(min, Meter.Min(value, max));
}
