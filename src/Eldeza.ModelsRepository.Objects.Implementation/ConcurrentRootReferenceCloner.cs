/*
 * Resolves a reference to a root object during cloning and stops at the first outcome that
 * applies. A source on the destination owner's connection is returned unchanged. An existing entry
 * in the session's clone map comes next. After that, a translated root object is recorded as a
 * translated pair and returned. Only then does the session restore or clone the root.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

public abstract class ConcurrentRootReferenceCloner<TSource> : ConcurrentDataPropertyReferenceCloner<TSource>
    where TSource : class, IReadOnlyRepositoryRootObject
{
    protected override IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, TSource sourceReference, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(destinationOwner);
        Guard.ThrowIf.Argument.IsNull(sourceReference);
        Guard.ThrowIf.Argument.IsNull(cloningSession);

        if (sourceReference.GetObjectReflection().BelongToSameRepositoryConnection(destinationOwner.GetObjectReflection()))
            return sourceReference;

        if (cloningSession.CloneMap.TryGetClone<IReadWriteRepositoryObject>(sourceReference, out var clonedObject))
            return clonedObject;

        if (cloningSession.TryGetTranslatedRootObject(sourceReference, out var translatedObject))
        {
            cloningSession.AppendTranslatedPair(sourceReference, translatedObject);
            return translatedObject;
        }

        return cloningSession.RestoreOrCloneRootObject(sourceReference);
    }
}
