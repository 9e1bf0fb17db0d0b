/*
 * Compares a source read-only repository object with a destination one, for the object type given
 * by ObjectType.
 */
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.CloneComparer;

public interface IConcurrentObjectCloneComparer
{
    bool CompareObjects(IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObject destinationObject);
    Type ObjectType { get; }
}
