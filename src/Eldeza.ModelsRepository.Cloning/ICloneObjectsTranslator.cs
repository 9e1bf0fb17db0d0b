/*
 * Finds, for source objects, their existing counterparts in a target. For root objects it finds a
 * counterpart of type TRootObject, and for any object a read-only counterpart.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning;

public interface ICloneObjectsTranslator<TRootObject>
    where TRootObject : class, IRepositoryRootObject
{
    bool TryTranslateRootObject(IReadOnlyRepositoryRootObject sourceRootObject, [MaybeNullWhen(false)] out TRootObject? translatedRootObject);
    
    bool TryGetTranslatedObject(IReadOnlyRepositoryObject source, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
}
