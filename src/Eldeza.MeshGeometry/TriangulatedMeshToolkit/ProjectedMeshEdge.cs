namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// A boundary edge expressed as a pair of indices into a sibling <see cref="Prisarix.Common.ValueObjects.Common.Position3D"/>
/// array of welded projection vertices. The two indices always reference different entries in the welded
/// vertex array used for plane projection output, so an edge never collapses onto a single point.
/// </summary>
/// <param name="firstIndex">Index of the first endpoint in the welded boundary vertex array.</param>
/// <param name="secondIndex">Index of the second endpoint in the welded boundary vertex array.</param>
internal readonly struct ProjectedMeshEdge(int firstIndex, int secondIndex)
{
    /// <summary>Index of the first endpoint in the welded boundary vertex array.</summary>
    public int FirstIndex  { get; } = firstIndex;

    /// <summary>Index of the second endpoint in the welded boundary vertex array.</summary>
    public int SecondIndex { get; } = secondIndex;
}
