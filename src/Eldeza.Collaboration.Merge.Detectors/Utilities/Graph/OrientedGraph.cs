using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

/// <summary>
/// Represents an oriented graph G = (E, V), where V is a set of vertices and E is a set of edges (edge is an ordered pair of vertices)
/// </summary>
/// <typeparam name="T">The type of identifier of vertices</typeparam>
internal sealed class OrientedGraph<T> where T : IEquatable<T>
{
    private readonly HashSet<Vertex<T>> _vertices;
    private readonly Dictionary<Vertex<T>, HashSet<Vertex<T>>> _adjacencyList;

    private OrientedGraph(OrientedGraph<T> another)
    {
        // Both the vertex set and every neighbour set are rebuilt, so removing vertices or edges
        // from the copy leaves the source graph unchanged; the Vertex instances themselves are
        // shared.
        _vertices = another._vertices.ToHashSet();
        _adjacencyList = another._adjacencyList.ToDictionary(static kv => kv.Key, static kv => kv.Value.ToHashSet());
    }

    /// <summary>
    /// Creates a new instance of the OrientedGraph&lt;T>
    /// </summary>
    public OrientedGraph()
    {
        _vertices = new HashSet<Vertex<T>>();
        _adjacencyList = new Dictionary<Vertex<T>, HashSet<Vertex<T>>>();
    }

    /// <summary>
    /// Returns all vertices of the graph
    /// </summary>
    public ReadOnlySet<Vertex<T>> Vertices => _vertices;

    /// <summary>
    /// Returns the number of vertices in the graph
    /// </summary>
    public int Order => _vertices.Count;

    /// <summary>
    /// Returns whether the graph is empty
    /// </summary>
    public bool IsEmpty => _vertices.Count == 0;

    /// <summary>
    /// Returns the set of vertices adjacent to the specified node
    /// </summary>
    /// <param name="vertex">>Vertex adjacent to whose vertices you want to get</param>
    public ReadOnlySet<Vertex<T>> GetNeighbours(Vertex<T> vertex)
    {
        Guard.ThrowIf.Argument.IsNull(vertex, nameof(vertex));
        // Throws KeyNotFoundException for a vertex that is not in the graph, because every known
        // vertex has an entry, even with no outgoing edges.
        return _adjacencyList[vertex];
    }

    /// <summary>
    /// Creates an independent copy
    /// </summary>
    public OrientedGraph<T> Copy() => new(this);

    /// <summary>
    /// Tries to add a vertex to the graph
    /// </summary>
    /// <param name="vertex">Vertex that you try to add</param>
    /// <returns>Returns whether the vertex was added to the graph. If it already existed before its addition, the method will return false</returns>
    public bool AddVertex(Vertex<T> vertex)
    {
        Guard.ThrowIf.Argument.IsNull(vertex, nameof(vertex));
        // A duplicate vertex is ignored here, so its existing outgoing edges are kept and no
        // second adjacency entry is created.
        if (!_vertices.Add(vertex))
            return false;

        // Keeps the rule that _vertices and _adjacencyList hold exactly the same keys, which
        // GetNeighbours and AddEdge rely on.
        _adjacencyList.Add(vertex, new HashSet<Vertex<T>>());
        return true;
    }

    /// <summary>
    /// Tries to add an edge to the graph
    /// </summary>
    /// <remarks>The edge is added only if both vertices are already present in the graph.</remarks>
    /// <param name="edge">Edge that you are trying to add</param>
    /// <returns>True, if edge is added successfully otherwise - false</returns>
    public bool AddEdge(Edge<T> edge)
    {
        Guard.ThrowIf.Argument.IsNull(edge, nameof(edge));
        Guard.ThrowIf.Precondition.Failed(_vertices.Contains(edge.Begin), $"Unknown vertex {edge.Begin}");
        Guard.ThrowIf.Precondition.Failed(_vertices.Contains(edge.End), $"Unknown vertex {edge.End}");
        // Self-loops are rejected so that every cycle has at least two distinct vertices, matching
        // ElementaryCycleNotClosed.
        Guard.ThrowIf.Precondition.Failed(!edge.Begin.Equals(edge.End), "Self-loops are not supported");

        // Returns false for a duplicate edge; edges are a set, so parallel edges never exist.
        return _adjacencyList[edge.Begin].Add(edge.End);
    }

    /// <summary>
    /// Tries to remove the specific vertex from the graph
    /// </summary>
    /// <param name="vertex">The vertex that you are trying to remove</param>
    /// <returns>True if the vertex was removed successfully otherwise - false</returns>
    public bool Remove(Vertex<T> vertex)
    {
        Guard.ThrowIf.Argument.IsNull(vertex, nameof(vertex));
        if (!_vertices.Remove(vertex))
            return false;

        // Removes outgoing edges; the loop below removes incoming edges, costing one pass over
        // every adjacency set.
        _adjacencyList.Remove(vertex);
        foreach (var (_, debugIn) in _adjacencyList)
            debugIn.Remove(vertex);

        return true;
    }

    /// <summary>
    /// Removes all vertices and edges going from and to these vertices
    /// </summary>
    /// <param name="vertices">Set of vertices that should be removed from the graph </param>
    public void Remove(ReadOnlySet<Vertex<T>> vertices)

    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(vertices.IsValid, nameof(vertices));
        // Vertices not in the graph are skipped without error.
        foreach (var vertex in vertices)
        {
            _vertices.Remove(vertex);
            _adjacencyList.Remove(vertex);
        }

        // Incoming edges are cleared only after all listed vertices are removed, so the sets of
        // removed vertices are not scanned needlessly.
        foreach (var (_, @in) in _adjacencyList)
        {
            var debugIn = @in;
            foreach (var vertex in vertices)
            {
                debugIn.Remove(vertex);
            }
        }
    }
}

/// <summary>
/// Represents oriented graph
/// </summary>
/// <typeparam name="T">The type of identifier</typeparam>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
internal readonly ref struct ReadOnlyOrientedGraph<T> where T : IEquatable<T>
{
    /// <summary>
    /// Null only for a default instance; the members below assume IsValid was checked and throw
    /// NullReferenceException otherwise.
    /// </summary>
    private readonly OrientedGraph<T>? _graph;

    private ReadOnlyOrientedGraph(OrientedGraph<T> graph) => _graph = graph;

    /// <summary>
    /// Whether the structure is initialized
    /// </summary>
    public bool IsValid => _graph is not null;

    /// <summary>
    /// Returns all vertices of the graph
    /// </summary>
    public ReadOnlySet<Vertex<T>> Vertices => _graph!.Vertices;

    /// <summary>
    /// Returns the number of vertices in the graph
    /// </summary>
    public int Order => _graph!.Order;

    /// <summary>
    /// Returns whether the graph is empty
    /// </summary>
    public bool IsEmpty => _graph!.IsEmpty;

    /// <summary>
    /// Returns the set of vertices adjacent to the specified node
    /// </summary>
    /// <param name="vertex">>Vertex adjacent to whose vertices you want to get</param>
    public ReadOnlySet<Vertex<T>> GetNeighbours(Vertex<T> vertex)
    {
        Guard.ThrowIf.Argument.IsNull(vertex, nameof(vertex));
        return _graph!.GetNeighbours(vertex);
    }

    /// <summary>
    /// Creates an independent copy
    /// </summary>
    public OrientedGraph<T> CreateEditableCopy() => _graph!.Copy();

    /// <summary>
    /// Converts an instance of the OrientedGraph&lt;T> type to a ReadOnlyOrientedGraph&lt;T> type
    /// </summary>
    /// <param name="graph">Oriented graph</param>
    public static implicit operator ReadOnlyOrientedGraph<T>(OrientedGraph<T> graph)
    {
        Guard.ThrowIf.Argument.IsNull(graph, nameof(graph));
        return new ReadOnlyOrientedGraph<T>(graph);
    }
}
