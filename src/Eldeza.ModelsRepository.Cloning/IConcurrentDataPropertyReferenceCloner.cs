using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

/// <summary>
/// Clones the object a reference field of the source points to, for the destination owner.
/// </summary>
public interface IConcurrentDataPropertyReferenceCloner
{
    IRepositoryObject? CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject,
                                   ICloningSession cloningSession, CloningParameters cloningParameters);
}
