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
    /// It sets the forward reference of the instance identified by <see cref="ObjectId"/> and <see cref="FieldId"/>
    /// to the instance identified by <see cref="ReferencedId"/>.
    /// <see cref="FieldId"/> must identify non-collection reference otherwise valid operation will be processed with exceptions.
    /// If a reference already existed, the operation updates all affected instances such that no references to the previous one.
    /// If <see cref="ReferencedId"/> doesn't get found in <see cref="IRepositoryState"/>, a <see cref="RepositoryObjectNotFoundException"/>
    /// is thrown.
    /// </summary>
    public sealed class SetReferenceIdOperation : Operation
    {
        public RepositoryObjectId ObjectId { get; }

        public DataReferenceFieldId FieldId { get; }

        public RepositoryObjectId ReferencedId { get; }

        /// <summary>
        /// ReferencedId is not checked because null clears the reference.
        /// </summary>
        public SetReferenceIdOperation(RepositoryObjectId objectId, DataReferenceFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            ObjectId = objectId;
            FieldId = fieldId;
            ReferencedId = referencedId;
        }
        
        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            IObjectStateInternal instance = repositoryState.GetModifiableModel(ObjectId.ModelId).GetModifiableObject(ObjectId.Id);
            // The referenced object is looked up before any state changes, so a missing target
            // throws before anything is modified.
            IObjectStateInternal? referencedObject = ReferencedId == null ? null : repositoryState.GetModifiableModel(ReferencedId.ModelId).GetModifiableObject(ReferencedId.Id);

            // Remove backward reference of the currently referenced object to this object.
            RepositoryObjectId? oldValue = instance.GetReferenceId(FieldId);
            // A field with no previous reference skips this step.
            if (oldValue != null)
            {
                var revert = repositoryState
                    .GetModifiableModel(oldValue.ModelId)
                    .GetModifiableObject(oldValue.Id)
                    .RemoveBackwardReferenceId(FieldId, ObjectId);
                
                resultBuilder.AppendRevert(revert);
            }

            // Set forward reference.
            StateChangeRevert forwardReferenceRevert = instance.SetForwardReference(FieldId, ReferencedId);
            resultBuilder.AppendRevert(forwardReferenceRevert);

            // Set backward reference.
            if (referencedObject != null)
            {
                var revert = referencedObject.AddBackwardReferenceId(FieldId, ObjectId);
                resultBuilder.AppendRevert(revert);
            }

            var eventOnOperationApplied = new SingleReferenceFieldSetEventArgs(
                toObjectId: ObjectId,
                toFieldId: FieldId,
                newValue: ReferencedId,
                oldValue: oldValue);

            // Reverting restores oldValue, which may be null.
            var eventOnOperationReverted = new SingleReferenceFieldSetEventArgs(
                toObjectId: ObjectId,
                toFieldId: FieldId,
                newValue: oldValue,
                oldValue: ReferencedId);

            return resultBuilder.Build(eventOnOperationApplied, eventOnOperationReverted, instance.DataTypeId);
        }

        /// <summary>
        /// Sets on the same owner and field overlap whatever the target, because the last one wins.
        /// </summary>
        public override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            if (other is SetReferenceIdOperation setReferenceIdOperation &&
                ObjectId.Equals(setReferenceIdOperation.ObjectId) &&
                FieldId.Equals(setReferenceIdOperation.FieldId))
            {
                return true;
            }

            return false;
        }

        public override int GetOverlapHashCode()
        {
            unchecked
            {
                // Overflow wraps on purpose; the value only mixes the owner and field hashes.
                var hash = 17;
                hash = hash * 23 + ObjectId.GetHashCode();
                hash = hash * 23 + FieldId.GetHashCode();
                return hash;
            }
        }

        public override Type GetNonGenericType()
        {
            return typeof(SetReferenceIdOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(SetReferenceIdOperation)}, Field: ({ObjectId}:{FieldId}), Id: {ReferencedId}";
        }
    }
}
