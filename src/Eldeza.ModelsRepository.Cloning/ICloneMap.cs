/*
 * Looks up the results of a cloning run, keyed by source object or by source id. The generic
 * lookups return the clone cast to the requested read-write type. TryGetClonePair also tells
 * whether the match was cloned or translated.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

public interface ICloneMap
{
    TModelObject GetClone<TModelObject>(IRepositoryObject sourceObject)
        where TModelObject : class, IReadWriteRepositoryObject;

    bool TryGetClonePair(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out ClonePair clonePair);

    bool TryGetClone<TModelObject>(IRepositoryObject sourceObject, [MaybeNullWhen(false)] out TModelObject clonedObject)
        where TModelObject : class, IReadWriteRepositoryObject;

    bool TryGetClone<TModelObject>(RepositoryObjectId sourceObjectId, [MaybeNullWhen(false)] out TModelObject clonedObject)
        where TModelObject : class, IReadWriteRepositoryObject;

    bool ContainsCloneOf(RepositoryObjectId sourceObjectId);
}
