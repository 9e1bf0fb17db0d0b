using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

/// <summary>
/// Clones the objects a data reference field of the given read-only type points at; a reference field names its
/// cloner by this type.
/// </summary>
public interface IConcurrentDataPropertyReferenceCloner<in TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
}
