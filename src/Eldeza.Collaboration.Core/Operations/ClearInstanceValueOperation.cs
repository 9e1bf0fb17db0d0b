/*
 * Clears an overridable value of an instance field and reports the change. Apply reaches the
 * object that holds the field through the top object of the field's family and asks it to clear
 * the value. When something was cleared, it records the revert and emits a value-changed event
 * from the old value to null, along with the mirrored event for undo.
 */
using System;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.Operations
{
    public sealed class ClearInstanceValueOperation : InstanceValueOperation
    {
        public override InstanceFieldId FieldId { get; }
        
        public ClearInstanceValueOperation(InstanceFieldId fieldId)
        {
            FieldId = fieldId;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));
            
            var familyId = FieldId.FamilyId;
            var topObjectId = familyId.TopObjectId;
            var modelState = repositoryState.GetModifiableModel(topObjectId.ModelId);
            var objectState = modelState.GetModifiableObject(topObjectId.Id);

            // oldValue receives the value that was there before clearing. A null revert means
            // nothing was cleared, so the result has no effect and no events.
            var revert = objectState.TryClearOverridableValue(FieldId, out var oldValue);
            if (revert is null)
                return resultBuilder.BuildNoEffectResult();

            resultBuilder.AppendRevert(revert);
            
            var forwardEvent = new InstancePropertyValueChangedEventArgs(FieldId, oldValue, null);
            // Old and new are swapped here, so undoing reports the change from null back to
            // oldValue.
            var revertEvent = new InstancePropertyValueChangedEventArgs(FieldId, null, oldValue);
            
            return resultBuilder.Build(forwardEvent, revertEvent, objectState.DataTypeId);
        }

        public override Type GetNonGenericType()
        {
            return typeof(ClearInstanceValueOperation);
        }

        [System.ComponentModel.Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(ClearInstanceValueOperation)}, FieldId: {FieldId}";
        }
    }
}
