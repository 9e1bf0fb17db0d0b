/*
 * Presents one transient reference collection of a repository object as a typed collection without
 * storing any items itself. Every member forwards to IRepositoryObjectReflection with the fixed
 * collection field id given at construction. Adds, removals, counts and enumeration therefore all
 * act on the state the reflection holds. Arguments are null-checked before being forwarded.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard.ParameterCheck;

namespace Eldeza.ModelsRepository.Objects.Implementation;

internal sealed class TransientReferenceCollection<TBase> : ITransientReferenceCollection<TBase>
    where TBase : class, IRepositoryObject
{
    /// <summary>
    /// Holds the collection's contents; this class keeps no copy, so changes made elsewhere through
    /// the same reflection and field id are visible here at once.
    /// </summary>
    private readonly IRepositoryObjectReflection _repositoryObjectReflection;

    private readonly TransientReferenceCollectionFieldId _collectionFieldId;

    /// <summary>
    /// Initializes a new instance of the <see cref="TransientReferenceCollection{TBase}"/> class.
    /// </summary>
    internal TransientReferenceCollection(
        IRepositoryObjectReflection repositoryObjectReflection,
        TransientReferenceCollectionFieldId collectionFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectReflection);
        Guard.ThrowIf.Argument.IsNull(collectionFieldId);

        _repositoryObjectReflection = repositoryObjectReflection;
        _collectionFieldId = collectionFieldId;
    }

    #region ITransientReferenceCollection<TBase> Members
    /// <summary>
    /// Returns whatever the reflection returns for the added item, typed as TItem so callers keep
    /// their more specific type.
    /// </summary>
    public TItem Add<TItem>(TItem item) where TItem : class, TBase
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return _repositoryObjectReflection.AddToReferenceCollection(_collectionFieldId, item);
    }

    public void Clear()
    {
        _repositoryObjectReflection.ClearReferenceCollection(_collectionFieldId);
    }

    /// <summary>
    /// The bool result comes straight from the reflection. Removal can be requested by object, or
    /// by RepositoryObjectId in the overload below.
    /// </summary>
    public bool Remove(TBase item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, item);
    }

    public bool Remove(RepositoryObjectId referencedId)
    {
        Guard.ThrowIf.Argument.IsNull(referencedId);

        return _repositoryObjectReflection.RemoveFromReferenceCollection(_collectionFieldId, referencedId);
    }

    /// <summary>
    /// Membership test by id, delegated to ContainsInReferenceCollection for this collection's
    /// field id.
    /// </summary>
    public bool ContainsFamily(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);

        return _repositoryObjectReflection.ContainsInReferenceCollection(_collectionFieldId, repositoryObjectId);
    }

    /// <summary>
    /// Not cached; each read asks the reflection for the current length.
    /// </summary>
    public int Count => _repositoryObjectReflection.LengthOfReferenceCollection(_collectionFieldId);

    #endregion

    #region IEnumerable<TBase> Members
    /// <summary>
    /// Each enumeration requests the references afresh, so two enumerations can differ if the
    /// collection changed in between.
    /// </summary>
    public IEnumerator<TBase> GetEnumerator()
    {
        return _repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId).GetEnumerator();
    }

    /// <summary>
    /// The non-generic enumerator comes from the same sequence, cast to IEnumerable.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return ((System.Collections.IEnumerable)_repositoryObjectReflection.GetCollectionReferences<TBase>(_collectionFieldId)).GetEnumerator();
    }
    #endregion
}
