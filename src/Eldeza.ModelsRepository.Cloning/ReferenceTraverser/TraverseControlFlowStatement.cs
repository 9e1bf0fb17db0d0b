namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

/// <summary>
/// What the reference walk does after a node.
/// </summary>
public enum TraverseControlFlowStatement
{
    /// <summary>
    /// Visits the nested nodes of the current one.
    /// </summary>
    VisitNestedNodes,

    /// <summary>
    /// Skips the nested nodes of the current one.
    /// </summary>
    SkipNestedNodes,

    /// <summary>
    /// Stops the walk.
    /// </summary>
    Break
}
