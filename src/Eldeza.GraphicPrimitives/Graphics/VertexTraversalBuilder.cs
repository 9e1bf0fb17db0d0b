namespace Eldeza.GraphicPrimitives.Graphics;

/// <summary>
/// Builds the index lists that say in which order vertices are walked to form faces.
/// </summary>
public static class VertexTraversalBuilder
{
    /// <summary>
    /// For vertices already laid out three per triangle: the indices 0, 1, 2, ... up to the count.
    /// </summary>
    public static IReadOnlyList<int> CreateFrom3PointsFaces(int verticesCount)
    {
        if (verticesCount < 0 || verticesCount % 3 != 0)
        {
            throw new ArgumentOutOfRangeException(nameof(verticesCount), verticesCount, "The count must be a multiple of 3.");
        }

        return Enumerable.Range(0, verticesCount).ToArray();
    }
}
