/*
 * Describes a dictionary field that maps TKey keys to TReference objects. It reports the field's
 * type as IReferenceDictionary<TKey, TReference>, with separate key and value types. The abstract
 * base takes a string id and wraps it in a DataReferenceDictionaryFieldId, and its internal
 * constructor limits derivation to this assembly. The sealed subclass names TCloner, a cloner for
 * TReadOnlyReference, as the field's cloner.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation;

public abstract class DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference>
    : IDataReferenceDictionaryFieldDescriptor where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject
{
    public abstract Type? FieldCloner { get; }

    internal DataReferenceDictionaryFieldDescriptor(string fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        // The null check runs first, so a null string throws before any id is built.
        FieldId = new DataReferenceDictionaryFieldId(fieldId);
    }

    #region IDataReferenceDictionaryFieldDescriptor Members

    public DataReferenceDictionaryFieldId FieldId { get; }

    public Type KeyType
        => typeof(TKey);

    public Type ValueType
        => typeof(TReference);

    public Type FieldType
        => typeof(IReferenceDictionary<TKey, TReference>);

    #endregion
}

public sealed class DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference, TCloner>
    : DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference> where TReference : class, IReadWriteRepositoryObject where TReadOnlyReference : class, IReadOnlyRepositoryObject where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
{
    public DataReferenceDictionaryFieldDescriptor(string fieldId) : base(fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
    }

    #region IDataReferenceDictionaryFieldDescriptor Members

    /// <summary>
    /// Returns the cloner's type rather than an instance, and narrows the base's nullable Type to
    /// non-null.
    /// </summary>
    public override Type FieldCloner
        => typeof(TCloner);

    #endregion
}
