namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

/// <summary>
/// Tells the reference walk what to do after the node.
/// </summary>
public delegate TraverseControlFlowStatement TraverseFlowController(ITraverseNode node);
