namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

/// <summary>
/// Finds the elementary cycles of an oriented graph.
/// </summary>
internal interface IConcurrentElementaryCyclesFinder
{
    /// <summary>
    /// Returns the graph's elementary cycles.
    /// </summary>
    List<ElementaryCycleNotClosed<T>> Find<T>(ReadOnlyOrientedGraph<T> graph) where T : IEquatable<T>;
}
