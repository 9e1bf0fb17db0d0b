/*
 * Describes a field that holds a single reference to a TReference object. The abstract base stores
 * a ready-made DataReferenceFieldId and reports TReference as the field's type. The sealed
 * subclass names TCloner, which must clone TReadOnlyReference, as the cloner. Unlike the ownership
 * field, this kind of descriptor always declares a cloner.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

public abstract class DataReferenceField<TReference, TReadOnlyReference> : IDataReferenceFieldDescriptor where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject
{
    public abstract Type? FieldCloner { get; }

    /// <summary>
    /// The constructor is protected rather than internal, so derived types outside this assembly
    /// can also call it.
    /// </summary>
    protected DataReferenceField(DataReferenceFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        FieldId = fieldId;
    }

    #region IDataReferenceFieldDescriptor Members

    public DataReferenceFieldId FieldId { get; }

    public Type FieldType
        => typeof(TReference);

    #endregion
}

public sealed class DataReferenceField<TReference, TReadOnlyReference, TCloner> : DataReferenceField<TReference, TReadOnlyReference> where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
{
    public DataReferenceField(DataReferenceFieldId fieldId) : base(fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
    }

    public override Type FieldCloner
        => typeof(TCloner);
}
