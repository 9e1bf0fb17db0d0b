namespace Eldeza.Constructions.Commands;

/// <summary>
/// The outcome kinds of <see cref="ConstructionMappingResolution"/>.
/// </summary>
public enum ConstructionMappingResolutionKind
{
    /// <summary>
    /// The mapping resolved to a construction.
    /// </summary>
    Resolved,

    /// <summary>
    /// No candidate to map to.
    /// </summary>
    NoCandidates,

    /// <summary>
    /// Candidates among which the mapping is not decided.
    /// </summary>
    Unresolved,

    /// <summary>
    /// The destination has no construction tree.
    /// </summary>
    WithoutDestinationTree
}
