using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.CloneComparer;

/// <summary>
/// Compares a source object with its clone for objects of type <typeparamref name="TObject"/>;
/// <see cref="ObjectType"/> is the type the comparer is looked up by.
/// </summary>
public abstract class ConcurrentObjectCloneComparer<TObject> : IConcurrentObjectCloneComparer
    where TObject : class, IReadOnlyRepositoryObject
{
    public Type ObjectType => typeof(TObject);

    public bool CompareObjects(IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObject destinationObject)
        => CompareObjects((TObject)sourceObject, (TObject)destinationObject);

    protected abstract bool CompareObjects(TObject sourceObject, TObject destinationObject);
}
