using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

/// <summary>
/// Элементарный цикл - цикл, в котором каждый узел входит ровно 1 раз. Аннотация NotClosed означает, что последний узел не дублирует первый
/// </summary>
/// <param name="Vertices">Список вершин, составляющих элементарный цикл. Это минимальное множество вершин для обхода замкнутого цикла</param>
internal readonly struct ElementaryCycleNotClosed<T> where T : IEquatable<T>
{
    /// <param name="vertices">Список вершин, составляющих элементарный цикл. Это минимальное множество вершин для обхода замкнутого цикла</param>
    public ElementaryCycleNotClosed(ConstantList<Vertex<T>> vertices)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(vertices.IsValid, nameof(vertices));
        // A cycle of n distinct vertices is stored as n entries, e.g. A→B→C→A as [A, B, C];
        // repeating A at the end would break this form, and fewer than two vertices cannot form a
        // cycle because self-loops are rejected by the graph.
        Guard.ThrowIf.Precondition.Failed(
            vertices.Count >= 2 && !vertices[0].Equals(vertices.Last()),
            "Cycle must have at least two elements and the first element must not be duplicated in the end"
        );
        Vertices = vertices;
    }

    public ConstantList<Vertex<T>> Vertices { get; }
}
