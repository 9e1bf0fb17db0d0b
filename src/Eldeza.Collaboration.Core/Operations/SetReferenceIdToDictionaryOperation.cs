/*
 * Sets the reference stored under a key in a reference dictionary field, replacing any earlier
 * entry. The generic class keeps the key typed as T. Apply makes a single
 * SetReferenceIdToDictionary call and records its revert. The events pair the new reference with
 * the previously stored one, or with none when the key was empty. SameAs is narrower than overlap:
 * it also requires the same key type and the same target object.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.Collaboration.Core.Operations
{
    
    /// <summary>
    /// It sets value of <see cref="FieldId"/> in <see cref="DictionaryOwnerId"/> denoted by specified <see cref="Key"/> to a reference to an object with <see cref="ReferencedId"/>.
    /// If previous value existed, it updates the previous value to reflect that new value has been set under the <see cref="Key"/>.
    /// If <see cref="ReferencedId"/> doesn't get found in <see cref="IRepositoryState"/>, a <see cref="RepositoryObjectNotFoundException"/>
    /// is thrown.
    /// </summary>
    public abstract class SetReferenceIdToDictionaryOperation : DictionaryElementOperation
    {
        /// <summary>
        /// Gets the type of the key. The types must match upon application of the operation.
        /// </summary>
        public abstract Type KeyType { get; }

        /// <summary>
        /// The object the entry will point to. The generic constructor rejects null.
        /// </summary>
        public abstract RepositoryObjectId ReferencedId { get; }

        /// <summary>
        /// Stricter than IsOverlaps: it is true only when both operations would store the same
        /// reference under the same owner, field and key.
        /// </summary>
        public abstract bool SameAs(SetReferenceIdToDictionaryOperation other);
    }

    public sealed class SetReferenceIdToDictionaryOperation<T> : SetReferenceIdToDictionaryOperation
    {
        private readonly T _key;

        public override RepositoryObjectId DictionaryOwnerId { get; }

        public override DataReferenceDictionaryFieldId FieldId { get; }

        public override RepositoryObjectId ReferencedId { get; }

        public override object Key => _key;

        public override Type KeyType => typeof(T);

        public SetReferenceIdToDictionaryOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, T key, RepositoryObjectId referencedId)
        {
            // All four arguments must be non-null. ReferencedId feeds the applied event and
            // SameAs, and the key feeds overlap hashing.
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));

            DictionaryOwnerId = objectId;
            FieldId = fieldId;
            _key = key;
            ReferencedId = referencedId;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            IObjectStateInternal ownerObject = repositoryState.GetModifiableModel(DictionaryOwnerId.ModelId).GetModifiableObject(DictionaryOwnerId.Id);
            // Unlike the remove operation, there is no no-effect path: the revert returned by
            // SetReferenceIdToDictionary is always appended.
            resultBuilder.AppendRevert(ownerObject.SetReferenceIdToDictionary(FieldId, _key, ReferencedId, out RepositoryObjectId? removedValue));

            var eventOnOperationApplied = new ReferenceDictionaryFieldItemChangedEventArgs(
                dictionaryOwnerId: new InstanceId(DictionaryOwnerId),
                fieldId: FieldId,
                key: _key,
                referencedId: new InstanceId(ReferencedId));

            // removedValue is null when the key had no entry. The revert event then carries no
            // referenced id, meaning that undoing the set leaves the key empty.
            var eventOnOperationReverted = new ReferenceDictionaryFieldItemChangedEventArgs(
                dictionaryOwnerId: new InstanceId(DictionaryOwnerId),
                fieldId: FieldId,
                key: _key,
                referencedId: removedValue != null ? new InstanceId(removedValue) : null);

            return resultBuilder.Build(eventOnOperationApplied, eventOnOperationReverted, ownerObject.DataTypeId);
        }

        public override bool SameAs(SetReferenceIdToDictionaryOperation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // Requiring the same T rejects operations with a different key type before any key is
            // compared. The typed IsOverlaps overload then checks owner, field and key.
            if (other is SetReferenceIdToDictionaryOperation<T> setReferenceIdToDictionaryOperation &&
                IsOverlaps(setReferenceIdToDictionaryOperation) &&
                ReferencedId.Equals(other.ReferencedId))
            {
                return true;
            }

            return false;
        }

        public override Type GetNonGenericType()
        {
            // Groups operations with every key type under the single non-generic base type.
            return typeof(SetReferenceIdToDictionaryOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return
                $"{nameof(SetReferenceIdToDictionaryOperation)}, " +
                $"Dictionary: ({DictionaryOwnerId}:{FieldId}), " +
                $"Key: {_key}, {nameof(ReferencedId)}: {ReferencedId}";
        }
    }
}
