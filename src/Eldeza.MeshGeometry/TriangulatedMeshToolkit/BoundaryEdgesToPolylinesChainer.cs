using Guard;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Walks each maximal connected chain of boundary edges and emits one <see cref="Polyline3D"/> per
/// chain — closed (loop) or open (terminated by a dead end or branching). Named for the chaining it
/// does; closure is its emerging property, not its identity, and the traversal is a plain edge walk.
/// </summary>
/// <remarks>
/// The walk examines edges but emits vertices: only vertices visited while walking are collected into
/// the output polylines, in walk order. Vertices that lie on the boundary-region adjacency
/// (<see cref="ProjectedMeshBoundary.EdgesCount"/> &gt; 0) but are never reached during any walk are
/// silently dropped — they belong to no emitted polyline. This is the by-design behaviour for the
/// projector's primary use case (one fully-traced outer loop with optional interior holes), but
/// callers feeding meshes with multiple disjoint chains, T-junctions, or isolated boundary stubs
/// should account for this vertex-pool/edge-walk asymmetry.
/// </remarks>
#pragma warning disable CA1822
internal sealed class BoundaryEdgesToPolylinesChainer : IBoundaryEdgesToPolylinesChainer
{
    public ConstantList<Polyline3D> ChainToPolylines(in ProjectedMeshBoundary boundary)
    {
        ThrowIf.Argument.IsStructNotInitialized(boundary.IsValid, nameof(boundary));

        var edges = boundary.Edges;
        var vertices  = boundary.PlaneVertices;
        int edgesCount = boundary.EdgesCount;

        // With no edges there is nothing to chain, and no buffers are rented.
        if(edgesCount == 0) return ConstantList<Polyline3D>.Empty;

        int pxVerticesCount = boundary.PlaneVerticesCount;

        // This buffer has one more slot than there are vertices, so row v of the CSR layout spans
        // vertexFirstEdge[v] to vertexFirstEdge[v+1].
        using var vertexFirstEdgeScope  = MeshGeometryPools.Int.RentScope(pxVerticesCount + 1, false);
        // Each edge fills two adjacency slots, one from each endpoint.
        using var adjacencyOtherScope   = MeshGeometryPools.Int.RentScope(2 * edgesCount, false);
        using var adjacencyEdgeIdScope  = MeshGeometryPools.Int.RentScope(2 * edgesCount, false);
        using var edgeUsedScope         = MeshGeometryPools.Bool.RentScope(edgesCount, false);
        using var unusedEdgeCountScope  = MeshGeometryPools.Int.RentScope(pxVerticesCount, false);
        using var vertexVisitedScope    = MeshGeometryPools.Bool.RentScope(pxVerticesCount, false);
        using var visitedListScope      = MeshGeometryPools.Int.RentScope(pxVerticesCount, false);
        // The path never holds more than every vertex once, plus one slot of headroom.
        using var pathBufScope          = MeshGeometryPools.Int.RentScope(pxVerticesCount + 1, false);
        using var edgePathScope         = MeshGeometryPools.Int.RentScope(pxVerticesCount + 1, false);

        var vertexFirstEdge = vertexFirstEdgeScope.Array;
        var adjacencyOther  = adjacencyOtherScope.Array;
        var adjacencyEdgeId = adjacencyEdgeIdScope.Array;
        var edgeUsed        = edgeUsedScope.Array;
        var unusedEdgeCount = unusedEdgeCountScope.Array;
        var vertexVisited   = vertexVisitedScope.Array;
        var visitedList     = visitedListScope.Array;
        var pathBuf         = pathBufScope.Array;
        var edgePath        = edgePathScope.Array;

        // Pooled arrays come back with stale contents, so the counters and flags must be cleared
        // before use; the other buffers are written before they are read.
        Array.Clear(unusedEdgeCount,  0, pxVerticesCount);
        Array.Clear(edgeUsed,         0, edgesCount);
        Array.Clear(vertexVisited,    0, pxVerticesCount);

        for(int ei = 0; ei < edgesCount; ei++)
        {
            var e = edges[ei];
            // These counts are vertex degrees at first; later they count the incident edges not
            // yet consumed by an emitted polyline.
            unusedEdgeCount[e.FirstIndex]++;
            unusedEdgeCount[e.SecondIndex]++;
        }

        int totalAdjacencySlots = 0;

        for(int i = 0; i < pxVerticesCount; i++)
        {
            // This is a prefix sum; degrees 2, 1, 3 give row starts 0, 2, 3 and a closing total of
            // 6.
            vertexFirstEdge[i] = totalAdjacencySlots;
            totalAdjacencySlots       += unusedEdgeCount[i];
        }

        vertexFirstEdge[pxVerticesCount] = totalAdjacencySlots;

        using var fillCursorScope = MeshGeometryPools.Int.RentScope(pxVerticesCount, false);
        var fillCursor = fillCursorScope.Array;
        Array.Clear(fillCursor, 0, pxVerticesCount);

        for(int ei = 0; ei < edgesCount; ei++)
        {
            var e = edges[ei];
            int a = e.FirstIndex;
            int b = e.SecondIndex;

            // Each cursor advances within its vertex's row, so every edge lands once in each
            // endpoint's row, in edge order.
            int pA = vertexFirstEdge[a] + fillCursor[a]++;

            adjacencyOther[pA]  = b;
            adjacencyEdgeId[pA] = ei;

            int pB = vertexFirstEdge[b] + fillCursor[b]++;

            adjacencyOther[pB]  = a;
            adjacencyEdgeId[pB] = ei;
        }

        // This is only an initial capacity; a value of at least one avoids a zero-size builder.
        var builder = ConstantList.CreateBuilder<Polyline3D>(Math.Max(1, edgesCount / 4));

        var ctx = new TraceContext(
            edges, vertices,
            vertexFirstEdge, adjacencyOther, adjacencyEdgeId,
            edgeUsed, unusedEdgeCount, vertexVisited, visitedList,
            pathBuf, edgePath);

        // Starting at vertices of degree one first makes open chains get traced from one end
        // rather than from the middle.
        for(int v = 0; v < pxVerticesCount; v++)
        {
            if(unusedEdgeCount[v] != 1) continue;

            TraceFrom(v, in ctx, builder);
        }

        for(int v = 0; v < pxVerticesCount; v++)
        {
            // Whatever remains, such as loops and tail edges released by earlier traces, is traced
            // until every edge incident to v has been consumed.
            while(unusedEdgeCount[v] > 0)
            {
                TraceFrom(v, in ctx, builder);
            }
        }

        return builder.MoveToConstant();
    }

    private static void TraceFrom(int start, in TraceContext ctx, ConstantList<Polyline3D>.Builder builder)
    {
        Walk(start, in ctx, out int pathLen, out int visitedListLen, out int closureIdx, out int closingEdge);

        var polylineVertices = closureIdx >= 0
            ? BuildClosedPolyline(in ctx, pathLen, closureIdx, closingEdge)
            : BuildOpenPolyline(in ctx, pathLen);

        // The visited flags are cleared only for the vertices this walk touched, so each trace
        // costs time in proportion to its own length.
        ResetVisited(in ctx, visitedListLen);

        builder.Add(new Polyline3D(polylineVertices));
    }

    private static void Walk
    (
        int start,
        in TraceContext ctx,
        out int pathLen,
        out int visitedListLen,
        out int closureIdx,
        out int closingEdge
    )
    {
        pathLen = 0;
        visitedListLen = 0;

        closureIdx = -1;
        closingEdge = -1;

        // EdgePath[k] holds the edge that led to PathBuf[k]; slot zero has no incoming edge and
        // stays unused.
        ctx.PathBuf[pathLen++]        = start;
        ctx.VertexVisited[start]  = true;
        ctx.VisitedList[visitedListLen++] = start;

        int cursor = start;

        while(true)
        {
            int nextEdge  = -1;
            int neighbour = -1;

            int rowStart = ctx.VertexFirstEdge[cursor];
            int rowEnd   = ctx.VertexFirstEdge[cursor + 1];

            // The walk takes the first edge in the row that is not yet marked used; at branches,
            // that slot order decides the direction.
            for(int k = rowStart; k < rowEnd; k++)
            {
                int candidate = ctx.AdjacencyEdgeId[k];

                if(ctx.EdgeUsed[candidate]) continue;

                nextEdge  = candidate;
                neighbour = ctx.AdjacencyOther[k];

                break;
            }

            if(nextEdge == -1) break;

            ctx.EdgeUsed[nextEdge] = true;

            // Reaching a visited vertex ends the walk; if that vertex is on the current path, the
            // walk closed a loop starting at its index.
            if(ctx.VertexVisited[neighbour])
            {
                for(int i = 0; i < pathLen; i++)
                {
                    if(ctx.PathBuf[i] != neighbour) continue;

                    closureIdx = i;
                    closingEdge = nextEdge;
                    return;
                }

                // The neighbour was visited but is not on the path, so the walk stops with no
                // closure and the result is emitted as an open polyline.
                return;
            }

            ctx.EdgePath[pathLen] = nextEdge;
            ctx.PathBuf[pathLen]  = neighbour;
            pathLen++;

            ctx.VertexVisited[neighbour] = true;
            ctx.VisitedList[visitedListLen++] = neighbour;

            cursor = neighbour;
        }
    }

    private static List<Position3D> BuildClosedPolyline
    (
        in TraceContext ctx,
        int pathLen,
        int closureIdx,
        int closingEdge
    )
    {
        // Release the edges of the tail leading into the loop so they can be traced again.
        for(int k = 1; k <= closureIdx; k++) ctx.EdgeUsed[ctx.EdgePath[k]] = false;

        // The loop's vertices run from closureIdx to the end of the path, plus a repeat of the
        // first one to close it.
        var verts = new List<Position3D>(pathLen - closureIdx + 1);

        for(int k = closureIdx; k < pathLen; k++) verts.Add(ctx.Vertices[ctx.PathBuf[k]]);

        verts.Add(ctx.Vertices[ctx.PathBuf[closureIdx]]);

        // Consume only the loop edges: the tail edges (k == 1 .. closureIdx) remain in their vertices'
        // unusedEdgeCount and will be re-traced later from another starting point.
        for(int k = closureIdx + 1; k < pathLen; k++)
        {
            var e = ctx.Edges[ctx.EdgePath[k]];

            ctx.UnusedEdgeCount[e.FirstIndex]--;
            ctx.UnusedEdgeCount[e.SecondIndex]--;
        }

        var closing = ctx.Edges[closingEdge];

        // The closing edge is not stored in EdgePath, so it is consumed here separately.
        ctx.UnusedEdgeCount[closing.FirstIndex]--;
        ctx.UnusedEdgeCount[closing.SecondIndex]--;

        return verts;
    }

    private static List<Position3D> BuildOpenPolyline(in TraceContext ctx, int pathLen)
    {
        var verts = new List<Position3D>(pathLen);

        for(int k = 0; k < pathLen; k++) verts.Add(ctx.Vertices[ctx.PathBuf[k]]);

        // Starts at one because EdgePath[0] is unused; every walked edge of an open chain is
        // consumed.
        for(int k = 1; k < pathLen; k++)
        {
            var e = ctx.Edges[ctx.EdgePath[k]];

            ctx.UnusedEdgeCount[e.FirstIndex]--;
            ctx.UnusedEdgeCount[e.SecondIndex]--;
        }

        return verts;
    }

    private static void ResetVisited(in TraceContext ctx, int visitedListLen)
    {
        // Only listed entries are reset, so the shared array stays all false between traces
        // without a full clear.
        for(int i = 0; i < visitedListLen; i++) ctx.VertexVisited[ctx.VisitedList[i]] = false;
    }

    ConstantList<Polyline3D> IBoundaryEdgesToPolylinesChainer.ChainToPolylines(in ProjectedMeshBoundary boundary) => ChainToPolylines(in boundary);

    /// <summary>
    /// Immutable bundle of the input arrays and CSR adjacency that the primitive trace helpers need.
    /// Bundling these eliminates the long positional argument lists at every call site and gives the
    /// helpers (<see cref="Walk"/>, <see cref="BuildClosedPolyline"/>, <see cref="BuildOpenPolyline"/>,
    /// <see cref="ResetVisited"/>, <see cref="TraceFrom"/>) a single named handle to all inputs.
    /// </summary>
    /// <remarks>
    /// Arrays-by-reference (not copied) — the outer <see cref="ChainToPolylines"/> still owns the
    /// pool-rented buffers controlled by their respective <c>using</c> scopes; the context only
    /// borrows the references for the duration of the trace loops.
    /// </remarks>
    private readonly ref struct TraceContext
    {
        /// <summary>
        /// The fields hold references to the caller's rented arrays, so writes through the context
        /// change the shared trace state.
        /// </summary>
        public readonly ProjectedMeshEdge[]      Edges;
        public readonly Position3D[]    Vertices;
        public readonly int[]   VertexFirstEdge;
        public readonly int[]  AdjacencyOther;
        public readonly int[] AdjacencyEdgeId;
        public readonly bool[] EdgeUsed;
        public readonly int[] UnusedEdgeCount;
        public readonly bool[] VertexVisited;
        public readonly int[] VisitedList;
        public readonly int[] PathBuf;
        public readonly int[] EdgePath;

        public TraceContext
        (
            ProjectedMeshEdge[] edges,
            Position3D[] vertices,
            int[] vertexFirstEdge,
            int[] adjacencyOther,
            int[] adjacencyEdgeId,
            bool[] edgeUsed,
            int[] unusedEdgeCount,
            bool[] vertexVisited,
            int[] visitedList,
            int[] pathBuf,
            int[] edgePath
        )
        {
            ThrowIf.Argument.IsNull(edgePath, nameof(edgePath));
            ThrowIf.Argument.IsNull(pathBuf, nameof(pathBuf));
            ThrowIf.Argument.IsNull(visitedList, nameof(visitedList));
            ThrowIf.Argument.IsNull(vertexVisited, nameof(vertexVisited));
            ThrowIf.Argument.IsNull(unusedEdgeCount, nameof(unusedEdgeCount));
            ThrowIf.Argument.IsNull(edgeUsed, nameof(edgeUsed));
            ThrowIf.Argument.IsNull(adjacencyEdgeId, nameof(adjacencyEdgeId));
            ThrowIf.Argument.IsNull(adjacencyOther, nameof(adjacencyOther));
            ThrowIf.Argument.IsNull(vertexFirstEdge, nameof(vertexFirstEdge));
            ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            ThrowIf.Argument.IsNull(edges, nameof(edges));

            Edges = edges;
            Vertices = vertices;
            VertexFirstEdge = vertexFirstEdge;
            AdjacencyOther = adjacencyOther;
            AdjacencyEdgeId = adjacencyEdgeId;
            EdgeUsed = edgeUsed;
            UnusedEdgeCount = unusedEdgeCount;
            VertexVisited = vertexVisited;
            VisitedList = visitedList;
            PathBuf = pathBuf;
            EdgePath = edgePath;
        }
    }
}
#pragma warning restore CA1822
