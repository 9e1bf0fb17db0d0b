/*
 * Keeps every open polyline and every closed polyline whose projection is not enclosed by another
 * closed polyline's projection, preserving input order. KeepOuter builds an in-plane basis from
 * the plane normal, then projects all vertices into one flat pooled buffer, with a prefix-sum
 * offsets array and one bounding box per polyline. FilterInnerPolylines then tests each closed
 * candidate: IsPolylineInsideAny pairs it with each other closed polyline whose box contains its
 * box and runs an even-odd ray-casting test on the candidate's first projected point. The rented
 * buffers live only for one KeepOuter call.
 */
using Guard;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System.Buffers;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Discards closed <see cref="Polyline3D"/> candidates whose 2D projection lies strictly
/// inside another polyline's projection on the supplied plane. Open polylines and valid
/// outer loops survive untouched, in their original input order.
/// </summary>
/// <remarks>
/// Projects each polyline vertex once into shared pooled directly-indexed buffers and
/// short-circuits the point-in-polygon test with axis-aligned bounding-box checks.
/// </remarks>
#pragma warning disable CA1812
internal sealed class OuterPolylinesFilter : IOuterPolylinesFilter
{
    #region Fields

    /// <summary>
    /// These pools are kept apart from MeshGeometryPools because Point2D and BBox2D are private
    /// types. The constants declared below are compile-time values, so declaring them after these
    /// initializers does not matter.
    /// </summary>
    private static readonly ArrayPool<Point2D> Point2DPool = ArrayPool<Point2D>.Create(PoolMaxArrayLength, PoolMaxArraysPerBucket);
    private static readonly ArrayPool<BBox2D> Bbox2DPool = ArrayPool<BBox2D>.Create(PoolMaxArrayLength, PoolMaxArraysPerBucket);

    private const int PoolMaxArrayLength = 4194304;
    private const int PoolMaxArraysPerBucket = 64;

    #endregion

    /// <inheritdoc cref="IOuterPolylinesFilter.KeepOuter"/>
    public ConstantList<Polyline3D> KeepOuter(ConstantList<Polyline3D> polylines, Plane3D plane)
    {
        ThrowIf.Argument.IsStructNotInitialized(polylines.IsValid, nameof(polylines));
        ThrowIf.Argument.IsNull(plane, nameof(plane));

        int n = polylines.Count;
        // With zero or one polyline nothing can nest inside anything, so the input list is
        // returned unchanged and no buffers are rented.
        if(n <= 1) return polylines;

        var normal = plane.Normal;
        // u and v are orthonormal vectors lying in the plane; dotting a vertex with them gives its
        // 2D coordinates.
        var (u, v) = PlaneBasis.Compute(in normal);

        int ppTotal = CountTotalVertices(polylines);

        // Rented arrays can be longer than requested, so later code reads only up to offsets[n]
        // points and n boxes.
        using var pointsScope    = Point2DPool.RentScope(ppTotal, false);
        using var offsetsScope   = MeshGeometryPools.Int.RentScope(n + 1, false);
        using var bboxesScope    = Bbox2DPool.RentScope(n, false);

        var flatPts  = pointsScope.Array;
        var offsets  = offsetsScope.Array;
        var bboxes   = bboxesScope.Array;

        ProjectVerticesAndBuildBoundingBoxes(polylines, in u, in v, flatPts, offsets, bboxes);
        return FilterInnerPolylines(polylines, flatPts, offsets, bboxes);
    }

    private static int CountTotalVertices(ConstantList<Polyline3D> polylines)
    {
        int total = 0;

        foreach(var polyline in polylines)
        {
            total += polyline.Vertices.Count;
        }

        return total;
    }

    private static void ProjectVerticesAndBuildBoundingBoxes
    (
        ConstantList<Polyline3D> polylines,
        in Vector3 u,
        in Vector3 v,
        Point2D[] flatPts,
        int[] offsets,
        BBox2D[] bboxes
    )
    {
        // offsets is a prefix sum: polyline i owns flatPts[offsets[i]] up to but not including
        // offsets[i + 1]. For example, vertex counts 4 and 3 give offsets 0, 4, 7.
        offsets[0] = 0;
        int idx = 0;

        for(int polyIdx = 0; polyIdx < polylines.Count; polyIdx++)
        {
            var polyline = polylines[polyIdx];
            int m = polyline.Vertices.Count;

            // Starting from infinities lets the first vertex set both bounds; a polyline with no
            // vertices keeps an inverted box.
            double minU = double.PositiveInfinity;
            double minV = double.PositiveInfinity;
            double maxU = double.NegativeInfinity;
            double maxV = double.NegativeInfinity;

            for(int i = 0; i < m; i++)
            {
                var vtx = polyline.Vertices[i];
                // Treats the vertex as a vector from the origin. Any component along the plane
                // normal is dropped by the two dot products.
                var diff = vtx.Subtract(Position3D.Zero);
                double pu = diff.DotProduct(u);
                double pv = diff.DotProduct(v);

                flatPts[idx + i] = new Point2D(pu, pv);

                if(pu < minU) minU = pu;
                if(pv < minV) minV = pv;
                if(pu > maxU) maxU = pu;
                if(pv > maxV) maxV = pv;
            }

            idx += m;
            offsets[polyIdx + 1] = idx;
            bboxes[polyIdx] = new BBox2D(minU, minV, maxU, maxV);
        }
    }

    private static ConstantList<Polyline3D> FilterInnerPolylines
    (
        ConstantList<Polyline3D> polylines,
        Point2D[] flatPts,
        int[] offsets,
        BBox2D[] bboxes
    )
    {
        int n = polylines.Count;
        var outer = ConstantList.CreateBuilder<Polyline3D>(n);

        for(int i = 0; i < n; i++)
        {
            // Open polylines are always kept, and IsPolylineInsideAny never uses them as
            // containers.
            if(!polylines[i].IsClosed)
            {
                outer.Add(polylines[i]);
                continue;
            }

            if(IsPolylineInsideAny(i, polylines, flatPts, offsets, bboxes))
            {
                continue;
            }

            outer.Add(polylines[i]);
        }

        return outer.MoveToConstant();
    }

    private static bool IsPolylineInsideAny
    (
        int candidateIndex,
        ConstantList<Polyline3D> polylines,
        Point2D[] flatPts,
        int[] offsets,
        BBox2D[] bboxes
    )
    {
        /* Bounding-box pre-rejection: a candidate whose box is not contained in the other
           polyline's box cannot lie inside it, so most PointInPolygon calls are skipped
           without changing the answer. */
        var candidateBox = bboxes[candidateIndex];
        // Only the candidate's first vertex is tested, so the whole candidate counts as inside as
        // soon as that one point is inside another polygon.
        int candidateStart = offsets[candidateIndex];
        var candidatePoint = flatPts[candidateStart];

        for(int otherIndex = 0; otherIndex < polylines.Count; otherIndex++)
        {
            if(otherIndex == candidateIndex) continue;
            if(!polylines[otherIndex].IsClosed) continue;

            var otherBox = bboxes[otherIndex];

            // Rejects the pair when any side of the candidate box sticks out of the other box;
            // touching sides still pass.
            if
            (
                candidateBox.MinX < otherBox.MinX ||
                candidateBox.MaxX > otherBox.MaxX ||
                candidateBox.MinY < otherBox.MinY ||
                candidateBox.MaxY > otherBox.MaxY
            )
            {
                continue;
            }

            /* Identical bboxes can be sibling (no nesting) — only allow strict containment. */
            if
            (
                candidateBox.MinX == otherBox.MinX &&
                candidateBox.MaxX == otherBox.MaxX &&
                candidateBox.MinY == otherBox.MinY &&
                candidateBox.MaxY == otherBox.MaxY
            )
            {
                continue;
            }

            int start = offsets[otherIndex];
            int end = offsets[otherIndex + 1];

            if(PointInPolygon(in candidatePoint, flatPts, start, end))
            {
                return true;
            }
        }

        return false;
    }

    private static bool PointInPolygon(in Point2D point, Point2D[] polygon, int start, int end)
    {
        bool inside = false;

        if(end - start == 0) return false;

        // j trails i by one vertex. Starting it at the last vertex makes the first pair tested the
        // segment that closes the ring.
        int j = end - 1;

        for(int i = start; i < end; i++)
        {
            var pi = polygon[i];
            var pj = polygon[j];

            bool yi = pi.Y > point.Y;
            bool yj = pj.Y > point.Y;

            // An edge counts only when its endpoints lie on opposite sides of the horizontal line
            // through the point, which also keeps pj.Y − pi.Y nonzero in the division.
            if(yi != yj)
            {
                // This is the X where the edge crosses that line. For example, an edge from (0,0)
                // to (2,2) with point Y = 1 gives 0 + 2·1/2 = 1.
                double intersect = pi.X + (pj.X - pi.X) * (point.Y - pi.Y) / (pj.Y - pi.Y);

                // Each crossing to the right of the point flips the flag, so an odd count means
                // inside.
                if(point.X < intersect)
                {
                    inside = !inside;
                }
            }

            j = i;
        }

        return inside;
    }

    /// <summary>
    /// X holds the coordinate along u and Y the coordinate along v.
    /// </summary>
    private readonly struct Point2D
    {
        public readonly double X;
        public readonly double Y;

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    private readonly struct BBox2D
    {
        public readonly double MinX;
        public readonly double MinY;
        public readonly double MaxX;
        public readonly double MaxY;

        /// <summary>
        /// The parameter order is minX, minY, maxX, maxY, which is the order the projection step
        /// passes them in.
        /// </summary>
        public BBox2D(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }
    }
}
#pragma warning restore CA1812
