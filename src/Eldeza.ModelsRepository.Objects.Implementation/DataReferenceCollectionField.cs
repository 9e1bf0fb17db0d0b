/*
 * Describes a field that holds a collection of references. It reports the field's type as
 * IReferenceCollection<TReference> and TReference as the element type. The abstract base carries
 * the id and types, and its constructor is internal, so only this assembly can derive from it. The
 * sealed subclass names TCloner as the cloner, which must handle the read-only form
 * TReadOnlyReference.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

public abstract class DataReferenceCollectionField<TReference, TReadOnlyReference>
    : IDataReferenceCollectionFieldDescriptor where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject
{
    public abstract Type? FieldCloner { get; }

    internal DataReferenceCollectionField(DataReferenceCollectionFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        FieldId = fieldId;
    }

    #region IDataReferenceCollectionFieldDescriptor Members

    public DataReferenceCollectionFieldId FieldId { get; }

    public Type FieldType
        => typeof(IReferenceCollection<TReference>);

    public Type ElementType
        => typeof(TReference);

    #endregion
}

public sealed class DataReferenceCollectionField<TReference, TReadOnlyReference, TCloner>
    : DataReferenceCollectionField<TReference, TReadOnlyReference> where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
{
    public DataReferenceCollectionField(DataReferenceCollectionFieldId fieldId) : base(fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
    }

    #region IDataReferenceCollectionFieldDescriptor Members

    /// <summary>
    /// Returns the cloner's type, not an instance, and narrows the base's nullable Type to a
    /// non-null one.
    /// </summary>
    public override Type FieldCloner
        => typeof(TCloner);

    #endregion
}
