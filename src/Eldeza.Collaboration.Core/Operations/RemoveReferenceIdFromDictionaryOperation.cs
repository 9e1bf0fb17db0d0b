/*
 * Removes the entry stored under a key in a reference dictionary field. The generic class keeps
 * the key typed as T and passes it to TryRemoveReferenceIdFromDictionary; if no entry exists, the
 * result has no effect. Otherwise the applied event carries no referenced id and the revert event
 * carries the removed one, and the non-generic base exposes the key's runtime type.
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
    /// Removes a reference from <paramref name="objectId"/>, <paramref name="fieldId"/> to whatever instance is identified by <paramref name="key"/>.
    /// </summary>
    public abstract class RemoveReferenceIdFromDictionaryOperation : DictionaryElementOperation
    {
        /// <summary>
        /// Gets the type of the key. The types must match upon application of the operation.
        /// </summary>
        public abstract Type KeyType { get; }
    }

    // Let it not inherit ReferenceDictionaryOperation<T> because the reference is not needed for operation logic.
    public sealed class RemoveReferenceIdFromDictionaryOperation<T> : RemoveReferenceIdFromDictionaryOperation
    {
        /// <summary>
        /// Stored as T so Apply can pass the key with its static type, while Key exposes it as
        /// object for overlap checks and hashing.
        /// </summary>
        private readonly T _key;

        public override RepositoryObjectId DictionaryOwnerId { get; }

        public override DataReferenceDictionaryFieldId FieldId { get; }
        
        public override object Key => _key;

        /// <summary>
        /// Reports T itself, so an operation built with an int key has KeyType int.
        /// </summary>
        public override Type KeyType => typeof(T);

        public RemoveReferenceIdFromDictionaryOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, T key)
        {
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // The key must be non-null because the overlap code calls Key.GetHashCode and
            // Key.Equals.
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));

            DictionaryOwnerId = objectId;
            FieldId = fieldId;
            _key = key;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            IObjectStateInternal ownerObject = repositoryState.GetModifiableModel(DictionaryOwnerId.ModelId).GetModifiableObject(DictionaryOwnerId.Id);
            // A null revert means nothing was stored under the key, and removedValue is not read
            // on that path.
            StateChangeRevert? revert = ownerObject.TryRemoveReferenceIdFromDictionary(FieldId, _key, out RepositoryObjectId? removedValue);
            if (revert == null)
            {
                return resultBuilder.BuildNoEffectResult();
            }

            resultBuilder.AppendRevert(revert);

            var eventOnOperationApplied = new ReferenceDictionaryFieldItemChangedEventArgs(
                dictionaryOwnerId: new InstanceId(DictionaryOwnerId),
                fieldId: FieldId,
                key: _key,
                referencedId: null);

            // The revert event restores the removed reference. removedValue is treated as non-null
            // here because this point is reached only when a revert came back.
            var eventOnOperationReverted = new ReferenceDictionaryFieldItemChangedEventArgs(
                dictionaryOwnerId: new InstanceId(DictionaryOwnerId),
                fieldId: FieldId,
                key: _key,
                referencedId: new InstanceId(removedValue!));

            return resultBuilder.Build(eventOnOperationApplied, eventOnOperationReverted, ownerObject.DataTypeId);
        }

        public override Type GetNonGenericType()
        {
            // Returns the non-generic base, so operations with any key type map to one type.
            return typeof(RemoveReferenceIdFromDictionaryOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return
                $"{nameof(RemoveReferenceIdFromDictionaryOperation)}, " +
                $"Dictionary: ({DictionaryOwnerId}:{FieldId}), " +
                $"Key: {_key}";
        }
    }
}
