using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.Collaboration.Core.Operations
{
    /// <summary>
    /// Sets a value of <see cref="FieldId"/>.
    /// It stores and applies <see cref="NewValue"/> representation of the value and ignores the original one (as of when the operation was created).
    /// The field to be changed must not be open (by <see cref="SetInstanceValueOpenedOperation"/>).
    /// It is applied on overridable property, meaning that all present overrides in inheriting instances are being changed
    /// to represent <see cref="NewValue"/>.
    /// </summary>
    public abstract class SetInstanceValueOperation : InstanceValueOperation
    {
        public abstract override InstanceFieldId FieldId { get; }

        public abstract Type ValueType { get; }

        public abstract object NewValue { get; }

        /// <summary>
        /// True when both operations write the same field with equal values, meaning applying
        /// either one gives the same result.
        /// </summary>
        public abstract bool SameAs(SetInstanceValueOperation other);
    }

    // Separate from the non-generic class in favor of Low Object Heap for value types of size less or equal 85000 bytes.
    // Prevents garbage of memory formerly allocated to the new value.
    public sealed class SetInstanceValueOperation<T> : SetInstanceValueOperation
    {
        private readonly T _newValue;

        public override InstanceFieldId FieldId { get; }

        public override Type ValueType => typeof(T);

        public override object NewValue => _newValue;

        public SetInstanceValueOperation(InstanceFieldId fieldId, T newValue)
        {
            // A null value is rejected. For value types the check never fires.
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

            FieldId = fieldId;
            _newValue = newValue;
        }

        public override bool SameAs(SetInstanceValueOperation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // Requires the same T. Two operations with equal values but different generic types
            // are not the same.
            if (other is SetInstanceValueOperation<T> setInstanceValueOperation &&
                IsOverlaps(setInstanceValueOperation) &&
                Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer.ValueEqualityComparer.Equals(in _newValue, in setInstanceValueOperation._newValue))
            {
                return true;
            }

            return false;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            FamilyId familyId = FieldId.FamilyId;
            RepositoryObjectId topObjectId = familyId.TopObjectId;
            IObjectStateInternal instance = repositoryState.GetModifiableModel(topObjectId.ModelId).GetModifiableObject(topObjectId.Id);

            // Always appends a revert, even when the value is unchanged; the old value is used for
            // both events.
            StateChangeRevert changeRevert = instance.SetOverridableValue(FieldId, _newValue, out object oldValue);
            resultBuilder.AppendRevert(changeRevert);

            return resultBuilder.Build(
                eventOnOperationApplied: new InstancePropertyValueChangedEventArgs(FieldId, oldValue, _newValue),
                eventOnOperationReverted: new InstancePropertyValueChangedEventArgs(FieldId, _newValue, oldValue),
                dataTypeId: instance.DataTypeId);
        }

        public override Type GetNonGenericType()
        {
            // All value types report the non-generic base.
            return typeof(SetInstanceValueOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(SetInstanceValueOperation)}, Field: {FieldId}, Value: \"{NewValue}\"";
        }
    }
}
