using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.CloneComparer;

/// <summary>
/// Finds, in a destination root object of type <typeparamref name="TRootObject"/>, the object a
/// source object was cloned to; <see cref="ObjectType"/> is the type the translator is looked up by.
/// </summary>
public abstract class ConcurrentObjectCloneTranslator<TRootObject> : IConcurrentObjectCloneTranslator
    where TRootObject : class, IReadOnlyRepositoryRootObject
{
    public Type ObjectType => typeof(TRootObject);

    public bool TryTranslateObject(IReadOnlyRepositoryRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
        => TryTranslateObject((TRootObject)destinationRootObject, sourceObject, out translatedObject);

    protected abstract bool TryTranslateObject(TRootObject destinationRootObject, IReadOnlyRepositoryObject sourceObject,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject);
}
