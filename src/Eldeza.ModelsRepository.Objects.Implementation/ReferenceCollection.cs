/*
 * Exposes one reference-collection field of a repository object as a collection without storing
 * any items itself. Every operation forwards to the object's reflection together with the field
 * id, so each read shows the stored state at that moment. Count and each enumeration query the
 * reflection again rather than caching.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Objects.Implementation;

sealed class ReferenceCollection<TBase> : IReferenceCollection<TBase>, IReadOnlyCollection<TBase> where TBase : class, IRepositoryObject
{
    private readonly IRepositoryObjectReflection _repositoryObjectReflection;
    private readonly DataReferenceCollectionFieldId _collectionFieldId;

    /// <summary>
    /// Creates the new object directly inside the collection field through the reflection, so no
    /// separate Add is needed.
    /// </summary>
    public TBaseInheritor New<TBaseInheritor>() where TBaseInheritor : class, TBase
        => _repositoryObjectReflection.NewObjectAtCollection<TBaseInheritor>(_collectionFieldId);

    public void Add(TBase item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        _repositoryObjectReflection.AddToReferenceCollection(_collectionFieldId, item);
    }

    /// <summary>
    /// Clears by removing each enumerated reference one at a time through the same reflection call
    /// that Remove uses. An empty collection makes no removal calls.
    /// </summary>
    public void Clear()
    {
        foreach (var item in _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId))
            _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, item);
    }

    public bool Contains(TBase item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        return _repositoryObjectReflection.ContainsInReferenceCollection(_collectionFieldId, item);
    }

    /// <summary>
    /// The id-based overloads let a caller check for or remove an entry without holding the object
    /// itself.
    /// </summary>
    public bool Contains(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        return _repositoryObjectReflection.ContainsInReferenceCollection(_collectionFieldId, repositoryObjectId);
    }

    public void Remove(TBase item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, item);
    }

    public void Remove(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, repositoryObjectId);
    }

    #region IReadOnlyCollection Members

    public int Count
        => _repositoryObjectReflection.LengthOfReferenceCollection(_collectionFieldId);

    public IEnumerator<TBase> GetEnumerator()
        => _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
        => _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();

    #endregion

    /// <summary>
    /// Internal, so only this assembly can bind a collection view to an object and field.
    /// </summary>
    internal ReferenceCollection(IRepositoryObjectReflection repositoryObjectReflection, DataReferenceCollectionFieldId collectionFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectReflection);
        Guard.ThrowIf.Argument.IsNull(collectionFieldId);

        _repositoryObjectReflection = repositoryObjectReflection;
        _collectionFieldId = collectionFieldId;
    }
}
