using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

/// <summary>
/// A reference cloner for the references to objects of the given type.
/// </summary>
public interface IConcurrentDataPropertyReferenceCloner<TCloneSource> : IConcurrentDataPropertyReferenceCloner
    where TCloneSource : class, IReadOnlyRepositoryObject
{
}
