/*
 * Describes an ownership field that holds one read-write repository object of TReference. The
 * string id is wrapped in a DataReferenceFieldId. FieldCloner is null, so no cloner type is
 * declared. Only code in this assembly can construct it.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

public sealed class DataOwnershipField<TReference, TReadOnlyReference>
    : IDataReferenceFieldDescriptor where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject
{
    internal DataOwnershipField(string fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        FieldId = new DataReferenceFieldId(fieldId);
    }

    #region IDataReferenceFieldDescriptor Members

    public DataReferenceFieldId FieldId { get; }

    public Type FieldType
        => typeof(TReference);

    public Type? FieldCloner
        => null;

    #endregion
}
