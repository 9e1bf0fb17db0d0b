namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

/// <summary>
/// Tells the reference walk what to do after the node, and the data its nested nodes get.
/// </summary>
public delegate TraverseFlowControllerResult<TAdditionalData> TraverseFlowController<TAdditionalData>(ITraverseNode node,
                                                                                                      TAdditionalData additionalData);
