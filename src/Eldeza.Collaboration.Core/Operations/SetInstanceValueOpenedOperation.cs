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
    /// This operation serves for setting information about property being opened or closed (<see cref="InstancePropertyOpenStateChangedEventArgs.IsOpen"/>).
    /// It is never committed to repository, serving only as data view information.
    /// It is applied on overridable property, meaning that possible overrides in inheriting instances are left in their current state.
    /// For instance, if an overridable property is changed in some instance and that instance inherits a different instance, they will keep different
    /// opened states.
    /// </summary>
    public sealed class SetInstanceValueOpenedOperation : Operation
    {
        /// <summary>
        /// Identifies the field through its family; the change is applied at the family's top
        /// object.
        /// </summary>
        public InstanceFieldId FieldId { get; }

        public bool IsOpen { get; }

        public SetInstanceValueOpenedOperation(InstanceFieldId fieldId, bool isOpen)
        {
            FieldId = fieldId;
            IsOpen = isOpen;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            FamilyId familyId = FieldId.FamilyId;
            RepositoryObjectId topObjectId = familyId.TopObjectId;
            // The top object of the family owns the overridable field, so it is the object that
            // gets modified.
            IObjectStateInternal instance = repositoryState.GetModifiableModel(topObjectId.ModelId).GetModifiableObject(topObjectId.Id);

            // Validate whether property change makes any difference. TryChange returns null when no change is applied.
            StateChangeRevert? changeRevert = instance.TrySetOverridableFieldOpened(FieldId, IsOpen);
            // When the open state already equals IsOpen, the operation has no effect and produces
            // no events.
            if (changeRevert == null)
            {
                return resultBuilder.BuildNoEffectResult();
            }

            resultBuilder.AppendRevert(changeRevert);

            // Since a change happened, the previous state must have been !IsOpen, so the events
            // can be built from IsOpen alone.
            return resultBuilder.Build(
                eventOnOperationApplied: new InstancePropertyOpenStateChangedEventArgs(FieldId, !IsOpen, IsOpen),
                eventOnOperationReverted: new InstancePropertyOpenStateChangedEventArgs(FieldId, IsOpen, !IsOpen),
                dataTypeId: instance.DataTypeId);
        }

        /// <summary>
        /// A later open-state set on the same field supersedes an earlier one because only the last
        /// value remains.
        /// </summary>
        public override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // Only overlaps another set operation which sets opened state of the same field (in the family).
            if (other is SetInstanceValueOpenedOperation setInstanceValueOpenedOperation)
            {
                // The results are exactly the same as less significant operation has no effect.
                return FieldId.Equals(setInstanceValueOpenedOperation.FieldId);
            }

            return false;
        }

        public override int GetOverlapHashCode()
        {
            // Hashes FieldId only, matching the overlap rule.
            return FieldId.GetHashCode();
        }

        public override Type GetNonGenericType()
        {
            return typeof(SetInstanceValueOpenedOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(SetInstanceValueOpenedOperation)}, Field: {FieldId}, IsOpen: {IsOpen}";
        }
    }
}
