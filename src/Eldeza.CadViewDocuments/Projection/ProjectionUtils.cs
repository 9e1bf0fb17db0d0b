/*
 * Converts between float System.Numerics vectors and meter-based Position3D values, and builds
 * Polyline3D objects from segments or existing polylines. The flatten methods also project every
 * vertex onto the Z-axis projection plane, and all of them share one static PlaneProjectionFinder.
 * The list helpers reject uninitialized ReadOnlyList structs and allocate an output array of
 * exactly the input count, so an empty list gives an empty result rather than an error.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using System.Numerics;
using Vector3 = System.Numerics.Vector3;
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.Projection;

internal static class ProjectionUtils
{
    public static readonly Vector3 ZPlaneProjectionViewDirection = Vector3.UnitZ;

    /// <summary>
    /// Built once from ZAxisProjection.Plane and reused by both flatten overloads.
    /// </summary>
    private static readonly PlaneProjectionFinder ZPlaneProjectionFinder = new PlaneProjectionFinder(ZAxisProjection.Plane);

    private static Position3D ToPosition3D(this Vector3 vector3)
    {
        return new Position3D(
            ValueObjectsAccess.Meter.FromMeter(vector3.X),
            ValueObjectsAccess.Meter.FromMeter(vector3.Y),
            ValueObjectsAccess.Meter.FromMeter(vector3.Z));
    }

    /// <summary>
    /// Each meter value is cast to float, so precision beyond what a float holds is lost, which
    /// shows most on large coordinates.
    /// </summary>
    public static Vector3 ToVector3(this in Position3D position)
    {
        return new Vector3(
            (float)ValueObjectsAccess.Meter.ValueInMeter(position.X),
            (float)ValueObjectsAccess.Meter.ValueInMeter(position.Y),
            (float)ValueObjectsAccess.Meter.ValueInMeter(position.Z));
    }

    /// <summary>
    /// Builds a two-vertex polyline, start then end, with no projection applied, unlike
    /// ToFlattenPolyline3D.
    /// </summary>
    private static Polyline3D ToPolyLine3D(this in Segment segment)
    {
        return new Polyline3D(new[] {segment.Start.ToPosition3D(), segment.End.ToPosition3D()});
    }

    public static IReadOnlyList<Vector3> ToVectors(ReadOnlyList<Position3D> positions)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(positions.IsValid, nameof(positions));

        var result = new Vector3[positions.Count];
        for (int i = 0; i < positions.Count; i++)
        {
            result[i] = positions[i].ToVector3();
        }

        return result;
    }

    public static IReadOnlyList<Polyline3D> ToPolylines3D(ReadOnlyList<Segment> segments)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(segments.IsValid, nameof(segments));

        var result = new Polyline3D[segments.Count];
        for (int i = 0; i < segments.Count; i++)
        {
            result[i] = segments[i].ToPolyLine3D();
        }

        return result;
    }

    /// <summary>
    /// Converts both endpoints to meters first and projects them afterwards, because GetProjection
    /// works on Position3D locals passed by ref.
    /// </summary>
    public static Polyline3D ToFlattenPolyline3D(this in Segment segment)
    {
        var start = segment.Start.ToPosition3D();
        var end = segment.End.ToPosition3D();

        return new Polyline3D(new[]
        {
            ZPlaneProjectionFinder.GetProjection(ref start),
            ZPlaneProjectionFinder.GetProjection(ref end)
        });
    }

    public static Polyline3D ToFlattenPolyline3D(Polyline3D polyline)
    {
        Guard.ThrowIf.Argument.IsNull(polyline, nameof(polyline));

        var vertices = polyline.Vertices;

        // The vertex is copied into a local so it can be passed by ref to GetProjection; results
        // land at the same index, so vertex order is kept.
        var flattenVertices = new Position3D[vertices.Count];
        for (int i = 0; i < vertices.Count; i++)
        {
            var vertex = vertices[i];
            flattenVertices[i] = ZPlaneProjectionFinder.GetProjection(ref vertex);
        }

        return new Polyline3D(flattenVertices);
    }
}
