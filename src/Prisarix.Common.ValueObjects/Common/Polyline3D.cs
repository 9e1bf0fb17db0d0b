using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Ломаная в пространстве модели: вершины по порядку; замкнутая повторяет первую вершину последней.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class Polyline3D
{
    public Polyline3D(IReadOnlyList<Position3D> vertices)
    {
        ThrowIf.Argument.IsNull(vertices, nameof(vertices));

        Vertices = vertices;
    }

    public IReadOnlyList<Position3D> Vertices { get; }

    /// <summary>
    /// Истина, если последняя вершина совпадает с первой (замкнутому контуру нужно не меньше трёх точек).
    /// </summary>
    public bool IsClosed => Vertices.Count > 2 && Vertices[0].Equals(Vertices[Vertices.Count - 1]);
}
