using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Holds the result of projecting a triangulated mesh onto a plane and identifying its boundary edges.
/// Vertices are welded by quantized position so vertices that were duplicated in the source mesh
/// collapse into a single boundary endpoint. Arrays are leased from <see cref="MeshGeometryPools"/> and
/// <b>must</b> be released by disposing this value, otherwise they are never returned to their pools.
/// </summary>
internal readonly struct ProjectedMeshBoundary : IDisposable
{
    /// <summary>
    /// Defaults to true for every instance, including Empty.
    /// </summary>
    public bool                    IsValid          { get; } = true;

    public readonly  Position3D[]      PlaneVertices;
    /// <summary>
    /// The array may be longer than this count because pooled rents can be larger than requested;
    /// only the first PlaneVerticesCount entries are meaningful.
    /// </summary>
    public readonly  int               PlaneVerticesCount;

    public readonly  ProjectedMeshEdge[] Edges;
    /// <summary>
    /// Same rule as for the vertices: only the first EdgesCount entries of Edges are valid.
    /// </summary>
    public readonly  int               EdgesCount;

    /// <param name="planeVertices">Welded vertex positions.</param>
    /// <param name="planeVerticesCount">Number of valid entries in <paramref name="planeVertices"/>.</param>
    /// <param name="edges">Boundary edges, each referencing two entries in <paramref name="planeVertices"/>.</param>
    /// <param name="edgesCount">Number of valid entries in <paramref name="edges"/>.</param>
    public ProjectedMeshBoundary(Position3D[] planeVertices, int planeVerticesCount, ProjectedMeshEdge[] edges, int edgesCount)
    {
        ThrowIf.Argument.IsNull(planeVertices);
        ThrowIf.Argument.IsNull(edges);

        PlaneVertices      = planeVertices;
        PlaneVerticesCount = planeVerticesCount;
        Edges              = edges;
        EdgesCount         = edgesCount;
    }

    /// <summary>
    /// Sentinel returned when the source mesh is empty. Represents a boundary with no vertices or edges.
    /// </summary>
    public static ProjectedMeshBoundary Empty { get; } = new ProjectedMeshBoundary([], 0, [], 0);

    /// <summary>
    /// Returns both leased arrays to their pools. The struct must not be used after disposal.
    /// </summary>
    public void Dispose()
    {
        // The Empty sentinel holds zero-length arrays that were never rented, so the length check
        // keeps them from being handed to a pool.
        if (PlaneVertices is { Length: > 0 } planeVertices)
            MeshGeometryPools.Position3D.Return(PlaneVertices);

        if (Edges is { Length: > 0 } edges)
            MeshGeometryPools.ProjectedMeshEdge.Return(Edges);
    }
}
