/*
 * Describes writing one value into one value field of one repository object, and applies that
 * write to the modifiable repository state. The abstract base decides overlap by object and field
 * only, and its hash matches that rule. The generic subclass holds the typed value, compares
 * values for SameAs and performs the write. Apply finds the object through the model id and object
 * id inside ObjectId, keeps the revert that SetValue returns, and builds a result with an applied
 * event and a mirror-image reverted event.
 */
using System;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.Collaboration.Core.Operations
{
    /// <summary>
    /// Sets the value of the field <see cref="FieldId"/> of the object <see cref="ObjectId"/> to <see cref="NewValue"/>.
    /// </summary>
    public abstract class SetValueOperation : Operation
    {
        public abstract RepositoryObjectId ObjectId { get; }

        public abstract DataValueFieldId FieldId { get; }

        public abstract Type ValueType { get; }

        public abstract object NewValue { get; }

        /// <summary>
        /// True when both operations write the same field of the same object with equal values.
        /// </summary>
        public abstract bool SameAs(SetValueOperation other);

        /// <summary>
        /// Sets on the same object and field overlap whatever the value, because the last one wins.
        /// </summary>
        public sealed override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // Two sets of different values, or of different value types, still overlap when the
            // object and field match. SameAs is the stricter check.
            return other is SetValueOperation setValueOperation &&
                   ObjectId.Equals(setValueOperation.ObjectId) &&
                   FieldId.Equals(setValueOperation.FieldId);
        }

        public sealed override int GetOverlapHashCode()
        {
            unchecked
            {
                // Only ObjectId and FieldId are mixed in, as in IsOverlaps, so overlapping
                // operations hash alike. With object hash a and field hash b the result is (17 *
                // 23 + a) * 23 + b, and unchecked lets it wrap on overflow.
                var hash = 17;
                hash = hash * 23 + ObjectId.GetHashCode();
                hash = hash * 23 + FieldId.GetHashCode();
                return hash;
            }
        }
    }

    /// <summary>
    /// Generic so the value keeps its own type; all value types report the non-generic base.
    /// </summary>
    public sealed class SetValueOperation<T> : SetValueOperation
    {
        private readonly T _newValue;

        public override RepositoryObjectId ObjectId { get; }

        public override DataValueFieldId FieldId { get; }

        public override Type ValueType => typeof(T);

        public override object NewValue => _newValue!;

        public SetValueOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, T newValue)
        {
            Guard.ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // A null value is rejected, so this operation cannot set a field to null.
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

            ObjectId = objectId;
            FieldId = fieldId;
            _newValue = newValue;
        }

        public override bool SameAs(SetValueOperation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // The type test means SetValueOperation<int> and SetValueOperation<long> holding 5 on
            // the same field are never the same. IsOverlaps then checks object and field before
            // the values are compared.
            return other is SetValueOperation<T> setValueOperation &&
                   IsOverlaps(setValueOperation) &&
                   Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer.ValueEqualityComparer.Equals(in _newValue, in setValueOperation._newValue);
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            IObjectStateInternal instance = repositoryState.GetModifiableModel(ObjectId.ModelId).GetModifiableObject(ObjectId.Id);
            // SetValue must run before the events are built, because it yields oldValue. Its
            // revert goes into the builder so that the result can undo the write.
            resultBuilder.AppendRevert(instance.SetValue(FieldId, _newValue, out T oldValue));

            return resultBuilder.Build(
                eventOnOperationApplied: new PropertyChangedEventArgs(new InstanceId(ObjectId), FieldId, oldValue!, _newValue!),
                eventOnOperationReverted: new PropertyChangedEventArgs(new InstanceId(ObjectId), FieldId, _newValue!, oldValue!),
                dataTypeId: instance.DataTypeId);
        }

        public override Type GetNonGenericType()
        {
            // Each closed generic type reports this one base type, so sets of any value type count
            // as one kind.
            return typeof(SetValueOperation);
        }

        [System.ComponentModel.Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(SetValueOperation)}, Field: ({ObjectId}:{FieldId}), Value: \"{NewValue}\"";
        }
    }
}
