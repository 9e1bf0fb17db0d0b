/*
 * A reference cloner that never creates a copy. It keeps the source reference as it is when the
 * source already sits on the destination's repository connection. Otherwise it yields null, which
 * drops the reference. The session and parameters play no part in the result.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Objects;

#nullable enable

namespace Eldeza.ModelsRepository.Cloning;

public sealed class EmptyReferenceCloner<TCloneSource> : IConcurrentDataPropertyReferenceCloner<TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
    #region Methods

    public IRepositoryObject? CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject,
                                          ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
        Guard.ThrowIf.Argument.IsNull(destinationOwner, nameof(destinationOwner));

        // For example, a source and an owner on the same connection return the source object
        // itself, while an owner on another connection gets null.
        return sourceObject.GetObjectReflection().BelongToSameRepositoryConnection(destinationOwner.GetObjectReflection())
            ? sourceObject
            : null;
    }

    #endregion
}
