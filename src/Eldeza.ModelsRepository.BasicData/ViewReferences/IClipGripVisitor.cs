namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Visitor of a clip zone's grip kinds: a contour vertex, a contour edge (bottom or top plane) or the pan-content grip.
/// </summary>
/// <typeparam name="TResult">What the visitor answers for a grip.</typeparam>
public interface IClipGripVisitor<out TResult>
{
    /// <summary>
    /// Visits the grip of a contour vertex on the bottom or the top plane.
    /// </summary>
    TResult VisitVertex(int vertexIndex, bool isTop);

    /// <summary>
    /// Visits the grip of the contour edge from <paramref name="firstVertexIndex"/> to <paramref name="lastVertexIndex"/>
    /// on the bottom or the top plane.
    /// </summary>
    TResult VisitEdge(int firstVertexIndex, int lastVertexIndex, bool isTop);

    /// <summary>
    /// Visits the grip that pans the content.
    /// </summary>
    TResult VisitPanContent();
}
