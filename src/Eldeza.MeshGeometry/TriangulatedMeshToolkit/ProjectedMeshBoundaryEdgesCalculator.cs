using Prisarix.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Buffers;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Computes the boundary edges of a <see cref="TriangulatedMesh3D"/> after projecting all vertices onto
/// a target plane. Vertices that coincide after quantization (because they were duplicated by the
/// triangulator, or come from different faces that share only a vertex) are merged into a single
/// boundary endpoint.
/// <para>
/// Temporary arrays are rented from pools and returned when their scopes end. Weld records come from a
/// private pool that keeps arrays of up to four million records, so large meshes reuse the same buffers
/// across calls instead of allocating fresh ones every time.
/// </para>
/// </summary>
internal sealed class ProjectedMeshBoundaryEdgesCalculator
{
    /// <summary>
    /// Quantization step used both for vertex welding and for edge key packing.
    /// </summary>
    private const double QuantizationStep = 1e-9;

    // Private pool for WeldRecord arrays, holding arrays of up to 4 M records with up to 64 arrays per
    // size bucket. Larger requests are allocated directly and are not kept by the pool.
    private static readonly ArrayPool<WeldRecord> WeldRecordPool = ArrayPool<WeldRecord>.Create(4 * 1024 * 1024, 64);

    /// <summary>
    /// Performs the full boundary-edge extraction pipeline.  All temporary arrays are rented from pools
    /// and returned when their scopes end, so their backing memory is reused across calls.  The two
    /// output arrays are detached from their scopes and owned by the returned
    /// <see cref="ProjectedMeshBoundary"/>.
    /// </summary>
    public ProjectedMeshBoundary Calculate(TriangulatedMesh3D mesh, Plane3D plane)
    {
        ThrowIf.Argument.IsNull(mesh);
        ThrowIf.Argument.IsNull(plane);

        var sourceVertices = mesh.Vertices;
        var vertexCount    = sourceVertices.Count;

        // The later phases read records[0] unconditionally, so an empty mesh has to return before
        // any renting happens.
        if (vertexCount == 0) return ProjectedMeshBoundary.Empty;

        var (u, v) = PlaneBasis.Compute(plane.Normal);
        var planeNormal = plane.Normal;

        // Phase A – quantize every vertex and sort to identify duplicates.
        using var recordsScope = WeldRecordPool.RentScope(vertexCount);
        using var indexRemapScope = MeshGeometryPools.Int.RentScope(vertexCount);
        var records = recordsScope.Array;
        var indexRemap = indexRemapScope.Array;

        // Records are sorted here, so records with equal quantized positions end up next to each
        // other before counting and welding.
        QuantizeAndSortVertices(sourceVertices, vertexCount, u, v, planeNormal, records);

        // Phase B – assign compact boundary indices to unique welded positions.
        var uniqueCount = CountUniqueWeldedVertices(records, vertexCount);

        // These three tables are sized by the unique count, not the vertex count;
        // BuildWeldedVertexTables fills exactly uniqueCount entries of each.
        using var weldedXScope = MeshGeometryPools.Long.RentScope(uniqueCount);
        using var weldedYScope        = MeshGeometryPools.Long.RentScope(uniqueCount);
        using var boundaryVerticesScope = MeshGeometryPools.Position3D.RentScope(uniqueCount);
        var weldedX        = weldedXScope       .Array;
        var weldedY        = weldedYScope       .Array;
        var boundaryVertices = boundaryVerticesScope.Array;

        BuildWeldedVertexTables(sourceVertices, vertexCount, records,
                                boundaryVertices, weldedX, weldedY, indexRemap);

        // Phase C – rent the two large temporary scratch arrays from the mesh geometry pools.
        var faces       = mesh.Faces;
        var normals     = mesh.Normals;
        // Each face normal stands for one triangle and each triangle yields at most three edges,
        // so 1,000 normals need at most 3,000 slots; checked turns overflow into an exception
        // instead of a wrapped size.
        var maxEdges    = checked(normals.Count * 3);
        using var edgesScope     = MeshGeometryPools.Long  .RentScope(maxEdges);
        using var apexSignsScope = MeshGeometryPools.SByte .RentScope(maxEdges);
        var edges     = edgesScope    .Array;
        var apexSigns = apexSignsScope.Array;

        var edgesCount = BuildOrientedEdges(faces, normals, planeNormal,
                                            indexRemap, weldedX, weldedY, edges, apexSigns);

        // Sorting keeps apexSigns aligned with edges as a key/value pair, so each sign stays with
        // its edge while equal packed edges become contiguous runs.
        Array.Sort(edges, apexSigns, 0, edgesCount);

        // Phase D – collect the boundary edges.
        // Both output arrays (boundaryVertices, boundaryEdges) are transferred via Detach so the
        // returned ProjectedMeshBoundary owns them without an extra copy.
        using var boundaryEdgesScope = MeshGeometryPools.ProjectedMeshEdge.RentScope(edgesCount);

        var boundaryEdges = boundaryEdgesScope.Array;

        var boundaryEdgesCount = ScanForBoundaryEdges(edges, apexSigns, edgesCount, boundaryEdges);
        // Detach hands ownership to the result, so the using scopes will not return these two
        // arrays; the returned boundary's Dispose returns them instead.
        return new ProjectedMeshBoundary(boundaryVerticesScope.Detach(), uniqueCount,
                                         boundaryEdgesScope   .Detach(), boundaryEdgesCount);
    }

    /// <summary>
    /// Projects every source vertex onto the plane-local 2D frame, quantizes the resulting coordinates,
    /// and sorts the records into spatial order so adjacent entries can be welded in a single linear pass.
    /// </summary>
    private static void QuantizeAndSortVertices(
        IReadOnlyList<Position3D> sourceVertices,
        int                       vertexCount,
        in Vector3                u,
        in Vector3                v,
        in Vector3                planeNormal,
        WeldRecord[]              records)
    {
        for (var i = 0; i < vertexCount; i++)
        {
            var p  = sourceVertices[i];
            // Subtracting the origin turns the position into a vector so it can be dotted with the
            // basis vectors.
            var rel = p.Subtract(Position3D.Zero);

            var projX = rel.DotProduct(u);
            var projY = rel.DotProduct(v);
            // The normal offset is recorded but welding ignores it, so points that project to the
            // same spot merge into one vertex whatever their depth.
            var offset = rel.DotProduct(planeNormal);

            // Each coordinate is divided by the 1e-9 step, so 0.0000000015 becomes 2 with
            // away-from-zero rounding; a 2e-9 gap between points keeps them apart.
            records[i] = new WeldRecord(
                (long)Math.Round(projX / QuantizationStep, MidpointRounding.AwayFromZero),
                (long)Math.Round(projY / QuantizationStep, MidpointRounding.AwayFromZero),
                (long)Math.Round(offset / QuantizationStep, MidpointRounding.AwayFromZero),
                i);
        }

        Array.Sort(records, 0, vertexCount);
    }

    /// <summary>
    /// Counts the number of distinct quantized positions in a weld-sorted record array by detecting
    /// transitions between adjacent entries.
    /// </summary>
    private static int CountUniqueWeldedVertices(WeldRecord[] records, int vertexCount)
    {
        // Starts at one because records[0] always opens the first group; the caller guarantees
        // vertexCount is at least one.
        var unique = 1;
        var prev   = records[0];

        for (var i = 1; i < vertexCount; i++)
        {
            var cur = records[i];

            if (cur.X == prev.X && cur.Y == prev.Y)
                continue;

            unique++;
            prev = cur;
        }

        return unique;
    }

    /// <summary>
    /// Fills the three boundary-vertex tables (3D source position, quantized X, quantized Y) and the
    /// source-index to welded-index remap, walking the weld-sorted records once and starting a new
    /// welded entry at every quantized position transition.
    /// </summary>
    private static void BuildWeldedVertexTables(
        IReadOnlyList<Position3D>  sourceVertices,
        int                        vertexCount,
        WeldRecord[]               records,
        Position3D[]               planeVertices,
        long[]                     weldedX,
        long[]                     weldedY,
        int[]                      indexRemap)
    {
        var weldedIndex = -1;
        long prevX = 0, prevY = 0, prevZ = 0;

        for (var i = 0; i < vertexCount; i++)
        {
            var r = records[i];

            // The i == 0 test forces the first record to open a group whatever the
            // zero-initialised prev values are.
            if (i == 0 || r.X != prevX || r.Y != prevY)
            {
                weldedIndex++;
                // The first source vertex in each sorted group represents the whole group; its
                // unprojected 3D position is what ends up in the output.
                planeVertices[weldedIndex] = sourceVertices[r.SourceIndex];
                weldedX[weldedIndex] = r.X;
                weldedY[weldedIndex] = r.Y;
                prevX = r.X;
                prevY = r.Y;
                prevZ = r.Z;
            }

            indexRemap[r.SourceIndex] = weldedIndex;
        }
    }

    /// <summary>
    /// Walks every face, drops those whose normal is perpendicular to or points away from the target
    /// plane normal, and emits the three edges of each remaining non-degenerate triangle together with
    /// the sign of the cross-product of each opposite apex so <see cref="ScanForBoundaryEdges"/> can later
    /// classify the edge as boundary or internal-triangulation-diagonal.
    /// </summary>
    private static int BuildOrientedEdges(
        IReadOnlyList<int>      faces,
        IReadOnlyList<Vector3>  normals,
        in Vector3              planeNormal,
        int[]                   indexRemap,
        long[]                  weldedX,
        long[]                  weldedY,
        long[]                  edges,
        sbyte[]                 apexSigns)
    {
        var count = 0;

        for (var triangleIndex = 0; triangleIndex < normals.Count; triangleIndex++)
        {
            var faceNormal = normals[triangleIndex];

            // Faces whose normal is perpendicular to or facing away from the plane normal, within
            // 1e-5, are skipped, so only front-facing triangles form the silhouette.
            if (planeNormal.CosAngleTo(faceNormal, 1e-5).NegativeOrZero(1e-5)) continue;

            var a = indexRemap[faces[triangleIndex * 3    ]];
            var b = indexRemap[faces[triangleIndex * 3 + 1]];
            var c = indexRemap[faces[triangleIndex * 3 + 2]];

            // Welding can collapse two corners of a near-degenerate triangle onto the same boundary
            // vertex.  Emitting such an edge would create a self-loop (idxMin == idxMax) that no real
            // boundary edge can ever be; discarding it here keeps the rest of the pipeline free of
            // zero-length edges.
            if (a == b || b == c || a == c) continue;

            // The sign comes from the quantized 2D coordinates, so collinearity is judged after
            // welding, not in raw double space.
            var sA = ComputeApexSign(a, b, c, weldedX, weldedY);

            // A triangle whose three corners are collinear after quantization has zero area, contributes
            // no surface, and its edges should not be classified as part of the boundary.
            if (sA == 0) continue;

            var sB = ComputeApexSign(b, c, a, weldedX, weldedY);
            var sC = ComputeApexSign(c, a, b, weldedX, weldedY);

            // The third edge is packed as (a, c); PackEdge orders the indices anyway, so the
            // argument order does not change the key.
            edges[count] = PackEdge(a, b);
            apexSigns[count] = sA;
            count++;

            edges[count] = PackEdge(b, c);
            apexSigns[count] = sB;
            count++;

            edges[count] = PackEdge(a, c);
            apexSigns[count] = sC;
            count++;
        }

        return count;
    }

    /// <summary>
    /// Walks the sorted edge list once, grouping consecutive equal entries and emitting those that
    /// <see cref="IsBoundary"/> classifies as boundary edges of the projected front surface.
    /// </summary>
    private static int ScanForBoundaryEdges(
        long[]               edges,
        sbyte[]              apexSigns,
        int                  edgesCount,
        ProjectedMeshEdge[]  boundaryEdges)
    {
        var count = 0;
        var runStart = 0;

        while (runStart < edgesCount)
        {
            var runEnd = runStart + 1;

            // Equal packed values are the same undirected edge coming from different triangles.
            while (runEnd < edgesCount && edges[runEnd] == edges[runStart])
                runEnd++;

            if (IsBoundary(apexSigns, runStart, runEnd))
                boundaryEdges[count++] = new ProjectedMeshEdge(UnpackMin(edges[runStart]), UnpackMax(edges[runStart]));

            runStart = runEnd;
        }

        return count;
    }

    /// <summary>
    /// Classifies a run of equal edges as a boundary edge unless the incident triangles' opposite apexes
    /// lie on both sides of the edge (at least one positive and one negative cross-product).
    /// <para>
    /// An edge with triangles on both sides is purely internal, an artefact of the triangulator dividing
    /// a surface into multiple triangles.  An edge with triangles on only one side – a single incident
    /// triangle, or several overlapping ones – lies on the outline of the projected surface.
    /// </para>
    /// </summary>
    private static bool IsBoundary(sbyte[] apexSigns, int runStart, int runEnd)
    {
        var hasPositive = false;
        var hasNegative = false;

        for (var i = runStart; i < runEnd; i++)
        {
            var s = apexSigns[i];

            if (s > 0)
                hasPositive = true;
            else if (s < 0)
                hasNegative = true;
        }

        // A zero sign counts toward neither side; a lone or same-side run is boundary, a mixed run
        // is interior.
        return !(hasPositive && hasNegative);
    }

    /// <summary>
    /// Returns the sign of the z component of <c>(B - A) × (Apex - A)</c>, where A is the endpoint with
    /// the smaller index. Only the sign is needed to classify an edge as boundary versus
    /// internal-triangulation-diagonal, so the exact magnitude is discarded to keep the return type tiny.
    /// </summary>
    private static sbyte ComputeApexSign(int idxA, int idxB, int idxApex, long[] weldedX, long[] weldedY)
    {
        // Using the lower index as the origin gives every triangle sharing an edge the same
        // reference direction, so apex signs from different triangles can be compared.
        var firstIndex  = Math.Min(idxA, idxB);
        var secondIndex = Math.Max(idxA, idxB);

        var xA = weldedX[firstIndex];
        var yA = weldedY[firstIndex];

        var abX = weldedX[secondIndex] - xA;
        var abY = weldedY[secondIndex] - yA;

        var apX = weldedX[idxApex] - xA;
        var apY = weldedY[idxApex] - yA;

        // Compute in double to avoid int64 overflow of the cross product for large quantized coordinates.
        var crossZ = (double)abX * apY - (double)abY * apX;

        // A mixed ternary keeps the result in sbyte without a branchy cast chain.
        return crossZ > 0d ? (sbyte)1 : (crossZ < 0d ? (sbyte)-1 : (sbyte)0);
    }

    /// <summary>
    /// Packs a non-self-loop pair of vertex indices into a sortable long with the larger index in the
    /// high 32 bits and the smaller index in the low 32 bits. After sorting, equal edges always lie next
    /// to each other and the canonical (min, max) orientation can be recovered by a single shift-and-mask.
    /// Callers must guarantee <paramref name="idxA"/> and <paramref name="idxB"/> differ; self-loops are
    /// filtered upstream in <see cref="BuildOrientedEdges"/>.
    /// </summary>
    private static long PackEdge(int idxA, int idxB)
    {
        var min = idxA < idxB ? idxA : idxB;
        var max = idxA < idxB ? idxB : idxA;

        // The uint cast stops sign extension of min from filling the high word; for example edge
        // (3, 7) packs as 7·2^32 + 3.
        return (long)max << 32 | (uint)min;
    }

    /// <summary>
    /// Recovers the smaller vertex index from a packed edge value by masking out the high 32 bits.
    /// </summary>
    private static int UnpackMin(long packed) => (int)(packed & 0xFFFFFFFFL);

    /// <summary>
    /// Recovers the larger vertex index from a packed edge value by shifting the high 32 bits down.
    /// </summary>
    private static int UnpackMax(long packed) => (int)((packed >> 32) & 0xFFFFFFFFL);

    /// <summary>
    /// A quantized position record used inside <see cref="ProjectedMeshBoundaryEdgesCalculator"/>.
    /// Stores the three quantized components directly; the comparison short-circuits cheaply on the
    /// most significant component.
    /// </summary>
    private readonly struct WeldRecord(long x, long y, long z, int sourceIndex) : IComparable<WeldRecord>
    {
        /// <summary>Quantized plane-local X coordinate (multiple of <see cref="QuantizationStep"/>).</summary>
        public readonly long X = x;

        /// <summary>Quantized plane-local Y coordinate (multiple of <see cref="QuantizationStep"/>).</summary>
        public readonly long Y = y;

        /// <summary>Quantized signed offset of the source vertex along the plane normal.</summary>
        public readonly long Z = z;

        /// <summary>Index of the source vertex in the input mesh’s vertex list.</summary>
        public readonly int SourceIndex = sourceIndex;

        /// <summary>
        /// Compares two records by their quantized (X, Y, Z) components. The comparison short-circuits on
        /// the per-component differences so the common non-equal case usually decides in a single compare.
        /// </summary>
        public int CompareTo(WeldRecord other)
        {
            // Only X, Y and Z are compared, so SourceIndex order among equal records is left to
            // the sort.
            if (X < other.X) return -1;
            if (X > other.X) return  1;
            if (Y < other.Y) return -1;
            if (Y > other.Y) return  1;
            if (Z < other.Z) return -1;
            if (Z > other.Z) return  1;
            return 0;
        }
    }
}
