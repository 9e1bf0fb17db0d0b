/*
 * Pairs an instance field id with a readable data field of type T. Only the data field is
 * null-checked, and both values are fixed at construction.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class FieldValue<T>
    {
        public FieldValue(InstanceFieldId fieldId, IReadableDataField<T> dataField)
        {
            Guard.ThrowIf.Argument.IsNull(dataField, nameof(dataField));

            FieldId = fieldId;
            DataField = dataField;
        }

        public InstanceFieldId FieldId { get; }

        public IReadableDataField<T> DataField { get; }
    }
}
