/*
 * Maps a source object to a counterpart that belongs under a given destination root object, for
 * the object type given by ObjectType.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.CloneComparer;

public interface IConcurrentObjectCloneTranslator
{
    /// <summary>
    /// On false, translatedObject may be null and must not be used.
    /// </summary>
    bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
    Type ObjectType { get; }
}
