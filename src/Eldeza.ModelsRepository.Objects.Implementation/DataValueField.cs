/*
 * Describes a plain value field of type TValue under a DataValueFieldId. It declares no cloner,
 * and only this assembly can create it.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

public sealed class DataValueField<TValue>
    : IDataValueFieldDescriptor
{
    internal DataValueField(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        FieldId = fieldId;
    }

    #region IDataValueFieldDescriptor Members

    public DataValueFieldId FieldId { get; }

    public Type FieldType
        => typeof(TValue);

    public Type? FieldCloner
        => null;

    #endregion
}
