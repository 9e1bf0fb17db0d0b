using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

/// <summary>
/// Walks an object's ownership, value and reference fields and the objects they lead to.
/// </summary>
public interface IConcurrentRepositoryObjectReferencesTraverser
{
    void Traverse(IReadOnlyRepositoryObject repositoryObject, TraverseFlowController traverseFlowController);

    void Traverse<TAdditionalData>(IReadOnlyRepositoryObject repositoryObject, TAdditionalData initialAdditionalData,
                                   TraverseFlowController<TAdditionalData> traverseFlowController);
}
