/*
 * Gives the writable counterpart of the object view, used by operations such as
 * SetValueOperation.Apply. Every change hands back a StateChangeRevert, which the caller keeps in
 * order to undo that change. Where a member has an old-value out parameter, the caller can
 * describe the change, as Apply does with the old and new values.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// One object's values and references, as operations change them. Each change returns the
    /// revert that undoes it; a Try member returns null when it changed nothing.
    /// </summary>
    internal interface IObjectStateInternal : IObjectState
    {
        StateChangeRevert SetOverridableValue<T>(InstanceFieldId fieldId, T value, out object? oldValue);

        StateChangeRevert? TrySetOverridableFieldOpened(InstanceFieldId fieldId, bool isOpened);

        StateChangeRevert? TryClearOverridableValue(InstanceFieldId fieldId, out object? oldValue);

        /// <summary>
        /// The old value comes out with the same type T as the new one, ready for change events.
        /// </summary>
        StateChangeRevert SetValue<T>(DataValueFieldId fieldName, T value, out T oldValue);

        /// <summary>
        /// The target id is nullable, so a single reference can also be set to no object.
        /// </summary>
        StateChangeRevert SetForwardReference(DataReferenceFieldId fieldId, RepositoryObjectId? toRepositoryObjectId);

        /// <summary>
        /// Backward reference ids have their own add and remove members, apart from the forward
        /// reference setters.
        /// </summary>
        StateChangeRevert AddBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referencedId);

        StateChangeRevert RemoveBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referenceId);

        StateChangeRevert? TryAddReferenceIdToCollection(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

        StateChangeRevert? TryRemoveReferenceIdFromCollection(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

        StateChangeRevert AddBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId);

        StateChangeRevert RemoveBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referenceId);

        StateChangeRevert SetReferenceIdToDictionary<TKey>(DataReferenceDictionaryFieldId fieldId, TKey key, RepositoryObjectId referencedId, out RepositoryObjectId? oldReferencedId);

        StateChangeRevert? TryRemoveReferenceIdFromDictionary<TKey>(DataReferenceDictionaryFieldId fieldId, TKey key, out RepositoryObjectId? oldReferencedId);
    }
}
