/*
 * Records, for one cloning run, which clone was made from which source object, keyed by the source
 * object's DataObjectId. Pairs are added once through AddClonePair. The lookups return either the
 * whole ClonePair or its ClonedObject cast to the requested type, and GetClonedPairs exposes every
 * stored pair.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal sealed class CloneMap : ICloneMap
{
    private readonly Dictionary<RepositoryObjectId, ClonePair> _cloneMap = new();

    public TModelObject GetClone<TModelObject>(IRepositoryObject sourceObject) where TModelObject : class,
        IReadWriteRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        // The dictionary indexer is used here, so a source that was never added throws
        // KeyNotFoundException instead of reaching the null check.
        var cloned = _cloneMap[sourceObject.Id.DataObjectId];

        Guard.ThrowIf.Variable.IsNull(cloned);

        // The cast throws InvalidCastException if the clone is not a TModelObject.
        return (TModelObject)cloned.ClonedObject;
    }

    public bool TryGetClonePair(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out ClonePair clonePair)
    {
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        return _cloneMap.TryGetValue(sourceObject.Id.DataObjectId, out clonePair);
    }

    public bool TryGetClone<TModelObject>(IRepositoryObject sourceObject, [MaybeNullWhen(false)] out TModelObject clonedObject)
        where TModelObject : class, IReadWriteRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(sourceObject);

        return TryGetClone(sourceObject.Id.DataObjectId, out clonedObject);
    }

    public bool TryGetClone<TModelObject>(RepositoryObjectId sourceObjectId, [MaybeNullWhen(false)] out TModelObject clonedObject)
        where TModelObject : class, IReadWriteRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(sourceObjectId);

        if (_cloneMap.TryGetValue(sourceObjectId, out ClonePair? clonePair))
        {
            clonedObject = (TModelObject)clonePair.ClonedObject;

            return true;
        }

        clonedObject = null;

        return false;
    }

    internal void AddClonePair(ClonePair clonePair)
    {
        Guard.ThrowIf.Argument.IsNull(clonePair);

        // The key is the source object's id, not the clone's, which matches the key every lookup
        // uses. A second pair for the same source throws instead of replacing the first.
        RepositoryObjectId clonedObjectId = clonePair.SourceObject.Id.DataObjectId;

        if (!_cloneMap.TryAdd(clonedObjectId, clonePair))
        {
            throw new ArgumentException("clonePair has already been added");
        }
    }

    internal IEnumerable<ClonePair> GetClonedPairs()
    {
        // This returns the dictionary's live value collection, so pairs added later also appear in
        // it.
        return _cloneMap.Values;
    }

    public bool ContainsCloneOf(RepositoryObjectId sourceObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(sourceObjectId);

        return _cloneMap.ContainsKey(sourceObjectId);
    }
}
