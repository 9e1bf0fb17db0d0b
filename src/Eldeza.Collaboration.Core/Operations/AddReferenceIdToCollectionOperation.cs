/*
 * Adds one object's id to another object's reference-collection field and records how to undo it.
 * Apply fetches both objects as modifiable through their models and then asks the owner to add the
 * id. Only when that yields a revert does it also give the referenced object a backward reference.
 * Both reverts go into the builder in that order. The result carries an item-added event for
 * applying and an item-removed event for reverting, both tagged with the owner's data type.
 */
using System;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.Core.Result;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.Operations
{
    public sealed class AddReferenceIdToCollectionOperation : CollectionElementOperation
    {
        public override RepositoryObjectId CollectionOwnerId { get; }
        public override DataReferenceCollectionFieldId CollectionFieldId { get; }
        public override RepositoryObjectId ReferencedId { get; }

        /// <summary>
        /// All three ids must be non-null, or the guard throws before any property is set.
        /// </summary>
        public AddReferenceIdToCollectionOperation(RepositoryObjectId collectionOwnerId, 
            DataReferenceCollectionFieldId collectionFieldId, RepositoryObjectId referencedId)
        {
            ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));
            ThrowIf.Argument.IsNull(collectionOwnerId, nameof(collectionOwnerId));
            ThrowIf.Argument.IsNull(collectionFieldId, nameof(collectionFieldId));
            
            CollectionOwnerId = collectionOwnerId;
            CollectionFieldId = collectionFieldId;
            ReferencedId = referencedId;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            
            var modelState = repositoryState.GetModifiableModel(CollectionOwnerId.ModelId);
            var ownerObjectState = modelState.GetModifiableObject(CollectionOwnerId.Id);
            
            // Both objects are fetched before anything is changed, so a lookup that throws does so
            // while the owner's collection is still as it was.
            var referencedModelState = repositoryState.GetModifiableModel(ReferencedId.ModelId);
            var referencedObjectState = referencedModelState.GetModifiableObject(ReferencedId.Id);

            var addToCollectionRevert = ownerObjectState.TryAddReferenceIdToCollection(CollectionFieldId, ReferencedId);
            // A null revert means the owner's collection did not change. No backward reference is
            // added and no revert is appended, which BuildNoEffectResult requires.
            if (addToCollectionRevert is null)
                return resultBuilder.BuildNoEffectResult();

            // The collection revert goes in first and the backward-reference revert second. Since
            // undo runs last first, the backward reference is dropped before the id leaves the
            // collection.
            resultBuilder.AppendRevert(addToCollectionRevert).AppendRevert(referencedObjectState.AddBackwardReferenceId(CollectionFieldId, CollectionOwnerId));
            
            var forwardEvent = new ReferenceCollectionFieldItemAddedEventArgs(new InstanceId(CollectionOwnerId),
                CollectionFieldId, new InstanceId(ReferencedId));
            
            // The revert event mirrors the forward one, so undoing reports the same owner, field
            // and id as removed.
            var revertEvent = new ReferenceCollectionFieldItemRemovedEventArgs(new InstanceId(CollectionOwnerId),
                CollectionFieldId, new InstanceId(ReferencedId));
            
            return resultBuilder.Build(forwardEvent, revertEvent, ownerObjectState.DataTypeId);
        }

        public override Type GetNonGenericType()
        {
            return typeof(AddReferenceIdToCollectionOperation);
        }

        /// <summary>
        /// This text is what the logging proxy writes for the operation argument of ApplyOperation.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(AddReferenceIdToCollectionOperation)}, " +
                   $"Collection: ({CollectionOwnerId}:{CollectionFieldId}), Id: {ReferencedId}";
        }
    }
}
