namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

/// <summary>
/// What the reference walk does at the current node.
/// </summary>
public enum TraverseWithAdditionalDataControlFlowStatement
{
    /// <summary>
    /// Sets the additional data to the current node and visits its nested nodes.
    /// </summary>
    SetAdditionalDataToCurrentAndVisitNestedNodes,

    /// <summary>
    /// Skips the current node with its nested nodes.
    /// </summary>
    SkipCurrentWithNestedNodes,

    /// <summary>
    /// Stops the walk.
    /// </summary>
    BreakTraverse
}
