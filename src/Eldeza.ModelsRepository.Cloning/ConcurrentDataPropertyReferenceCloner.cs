/*
 * Clones a reference held in a data property into the model that owns the destination. The public
 * CloneObject checks for null arguments and casts the untyped source to TCloneSource, which throws
 * InvalidCastException on a wrong type. It then hands the call to the typed overload. The
 * ownership variant tries to reuse an object the session has already translated into another
 * repository connection. It reuses that object only when it is writable and belongs to the
 * destination owner's model, and it records the reuse as a clone pair. Otherwise it asks the
 * session to clone the source.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Objects;

#nullable enable

namespace Eldeza.ModelsRepository.Cloning;

public abstract class ConcurrentDataPropertyReferenceCloner<TCloneSource> : IConcurrentDataPropertyReferenceCloner<TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
    #region Methods

    public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner,
                                         IReadOnlyRepositoryObject sourceReference,
                                         ICloningSession cloningSession,
                                         CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(cloningSession, nameof(cloningSession));
        Guard.ThrowIf.Argument.IsNull(sourceReference, nameof(sourceReference));
        Guard.ThrowIf.Argument.IsNull(destinationOwner, nameof(destinationOwner));
        Guard.ThrowIf.Argument.IsNull(cloningParameters, nameof(cloningParameters));

        // This cast is the only type check on the source, so a registration for the wrong object
        // type fails here rather than in the subclass.
        return CloneObject(destinationOwner, (TCloneSource)sourceReference, cloningSession, cloningParameters);
    }

    protected abstract IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, TCloneSource sourceReference,
                                                     ICloningSession cloningSession, CloningParameters cloningParameters);

    #endregion
}

public abstract class ConcurrentOwnershipReferenceCloner<TCloneSource> : ConcurrentDataPropertyReferenceCloner<TCloneSource>
    where TCloneSource : class, IReadOnlyRepositoryObject
{
    #region Methods

    protected override IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, TCloneSource sourceReference,
                                                     ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(destinationOwner, nameof(destinationOwner));
        Guard.ThrowIf.Argument.IsNull(sourceReference, nameof(sourceReference));
        Guard.ThrowIf.Argument.IsNull(cloningSession, nameof(cloningSession));

        // The pair is appended before returning so that the session also records references
        // resolved by reuse, not only those produced by a real clone.
        if (TryFindAlreadyClonedObject(destinationOwner, sourceReference, cloningSession, out IReadWriteRepositoryObject? cloned))
        {
            cloningSession.AppendClonedPair(sourceReference, cloned);
            return cloned;
        }

        return cloningSession.CloneObject(destinationOwner, sourceReference);
    }

    private static bool TryFindAlreadyClonedObject(IReadWriteRepositoryRootObject destinationOwner, TCloneSource sourceReference,
                                                   ICloningSession cloningSession, [MaybeNullWhen(false)] out IReadWriteRepositoryObject clonedObject)
    {
        // A translation that lives on the same repository connection as the source is not reused,
        // because it is not a destination-side copy, and the code falls through to a fresh clone.
        if (cloningSession.TryGetTranslatedObject(sourceReference, out IReadOnlyRepositoryObject? translated) &&
            !translated.GetObjectReflection().BelongToSameRepositoryConnection(sourceReference.GetObjectReflection()))
        {
            clonedObject = translated as IReadWriteRepositoryObject;
            // A translated object that is read-only, or that belongs to another model than the
            // owner, is not reused; this method still reports false in that case, even if the out
            // value is not null.
            return clonedObject != null && CloneBelongsToRootObject(destinationOwner, clonedObject);
        }

        clonedObject = null;
        return false;
    }

    private static bool CloneBelongsToRootObject(IReadWriteRepositoryRootObject owner, IReadWriteRepositoryObject clone)
    {
        // Compares only the model ids. For example, a clone whose DataObjectId.ModelId is 7 counts
        // as belonging to an owner whose ModelId is also 7.
        return clone.Id.DataObjectId.ModelId == owner.Id.DataObjectId.ModelId;
    }

    #endregion
}
