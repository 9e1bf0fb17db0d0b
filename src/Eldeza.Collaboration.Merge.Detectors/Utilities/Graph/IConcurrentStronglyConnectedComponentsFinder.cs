namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

/// <summary>
/// Finds the strongly connected components of an oriented graph.
/// </summary>
internal interface IConcurrentStronglyConnectedComponentsFinder
{
    /// <summary>
    /// Returns the graph's strongly connected components.
    /// </summary>
    List<StronglyConnectedComponent<T>> Find<T>(ReadOnlyOrientedGraph<T> graph) where T : IEquatable<T>;
}
