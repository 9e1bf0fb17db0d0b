namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

/// <summary>
/// Represents a vertex in an oriented graph
/// </summary>
/// <param name="Id">The identifier of the vertex</param>
/// <typeparam name="T">The type of the identifier of the vertex</typeparam>
internal sealed record Vertex<T> : IEquatable<Vertex<T>> where T : IEquatable<T>
{
    /// <param name="Id">The identifier of the vertex</param>
    public Vertex(T Id) => this.Id = Id;

    /// <summary>
    /// The identifier of the vertex
    /// </summary>
    public T Id { get; init; }
}
