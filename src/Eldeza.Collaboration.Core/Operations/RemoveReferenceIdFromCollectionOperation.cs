/*
 * Removes one referenced id from a reference collection field, along with the matching backward
 * reference on the referenced object. Apply resolves both objects, then tries the collection
 * removal, and returns a no-effect result if nothing was removed. Otherwise it records both
 * reverts in order and builds an item-removed event for apply and an item-added event for revert.
 * Overlap is decided by the collection base class.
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
    /// Removes the reference from <see cref="CollectionOwnerId"/> and <see cref="CollectionFieldId"/> to <see cref="ReferencedId"/>.
    /// Does nothing if the reference doesn't exist.
    /// </summary>
    public sealed class RemoveReferenceIdFromCollectionOperation : CollectionElementOperation
    {
        public override RepositoryObjectId CollectionOwnerId { get; }

        public override DataReferenceCollectionFieldId CollectionFieldId { get; }

        public override RepositoryObjectId ReferencedId { get; }

        public RemoveReferenceIdFromCollectionOperation(RepositoryObjectId collectionOwnerId, DataReferenceCollectionFieldId collectionFieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));
            Guard.ThrowIf.Argument.IsNull(collectionOwnerId, nameof(collectionOwnerId));
            Guard.ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));

            CollectionOwnerId = collectionOwnerId;
            CollectionFieldId = collectionFieldId;
            ReferencedId = referencedId;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            // Both objects are looked up before any change is made, so a failure in either lookup
            // happens while the state is still untouched.
            IObjectStateInternal collectionOwner = repositoryState.GetModifiableModel(CollectionOwnerId.ModelId).GetModifiableObject(CollectionOwnerId.Id);
            IObjectStateInternal referencedObject = repositoryState.GetModifiableModel(ReferencedId.ModelId).GetModifiableObject(ReferencedId.Id);

            // A null revert means the id was not in the collection. Returning here, before the
            // backward reference is touched, keeps the two sides consistent.
            StateChangeRevert? collectionRevert = collectionOwner.TryRemoveReferenceIdFromCollection(CollectionFieldId, ReferencedId);
            if (collectionRevert == null)
            {
                return resultBuilder.BuildNoEffectResult();
            }

            // The collection revert is appended before the backward-reference revert, so the
            // builder holds the reverts in the same order the changes were made.
            resultBuilder.AppendRevert(collectionRevert);

            StateChangeRevert referencedObjectRevert = referencedObject.RemoveBackwardReferenceId(CollectionFieldId, CollectionOwnerId);
            resultBuilder.AppendRevert(referencedObjectRevert);

            var eventOnOperationApplied = new ReferenceCollectionFieldItemRemovedEventArgs(
                toObjectId: new InstanceId(CollectionOwnerId),
                toFieldId: CollectionFieldId,
                referencedObjectId: new InstanceId(ReferencedId));

            // The revert event mirrors the applied one: undoing a removal re-adds the same
            // reference, so listeners receive an item-added event.
            var eventOnOperationReverted = new ReferenceCollectionFieldItemAddedEventArgs(
                toObjectId: new InstanceId(CollectionOwnerId),
                toFieldId: CollectionFieldId,
                referencedObjectId: new InstanceId(ReferencedId));

            // The owner's data type is reported because the changed field belongs to the owner.
            return resultBuilder.Build(eventOnOperationApplied, eventOnOperationReverted, collectionOwner.DataTypeId);
        }

        public override Type GetNonGenericType()
        {
            return typeof(RemoveReferenceIdFromCollectionOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return
                $"{nameof(RemoveReferenceIdFromCollectionOperation)}, " +
                $"Collection: ({CollectionOwnerId}:{CollectionFieldId}), " +
                $"ReferencedId: {ReferencedId}";
        }
    }
}
