namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

/// <summary>
/// Answers whether a grip kind belongs to the top clip plane. Movement grips are not top grips.
/// </summary>
internal readonly struct ClipGripTopVisitor : IClipGripVisitor<bool>
{
    public bool VisitVertex(int vertexIndex, bool isTop) =>
        isTop;

    public bool VisitEdge(int firstVertexIndex, int lastVertexIndex, bool isTop) =>
        isTop;

    /// <summary>
    /// The pan grip belongs to neither plane, so it is never reported as top.
    /// </summary>
    public bool VisitPanContent() =>
        false;
}
