using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Where the vertex and edge grips of a clip zone lie.
/// </summary>
internal readonly partial struct ClipGripPositionVisitor
{
    /// <summary>
    /// At the contour vertex, on the bottom or the top plane.
    /// </summary>
    public Position3D VisitVertex(int vertexIndex, bool isTop) =>
        GetPositionOnPlane(_contour[vertexIndex], isTop);

    /// <summary>
    /// At the middle of the contour edge, on the bottom or the top plane.
    /// </summary>
    public Position3D VisitEdge(int firstVertexIndex, int lastVertexIndex, bool isTop)
    {
        var first = _contour[firstVertexIndex];
        var last = _contour[lastVertexIndex];
        return GetPositionOnPlane(new Position3D((first.X + last.X) / 2, (first.Y + last.Y) / 2, (first.Z + last.Z) / 2), isTop);
    }
}
