/*
 * Base class that collects a repository object's field descriptors by kind as a derived
 * constructor creates them. Each protected New...Field method checks the id, builds the typed
 * descriptor, adds it to the dictionary for its kind under the descriptor's FieldId, and returns
 * it for the derived class to keep. The explicit IDataFields members expose those dictionaries as
 * lists, so the fields declared in the constructor are what IDataFields callers see. Transient
 * reference collection fields are built here but never registered.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard.ParameterCheck;
using System.ComponentModel;

namespace Eldeza.ModelsRepository.Objects.Implementation;

/// <summary>
/// Determines property members of a <see cref="RepositoryObject{TData}"/>
/// </summary>
/// <remarks>
/// This type should only be used by the <see cref="RepositoryObject{TData}"/> type.
/// </remarks>
[Localizable(false)]
public abstract class RepositoryObjectData : IDataFields
{
    /// <summary>
    /// Each read copies the current values into a new List. Callers get a snapshot that later
    /// registrations do not change, and they cannot modify the dictionary through it.
    /// </summary>
    IReadOnlyList<IDataValueFieldDescriptor> IDataFields.ValueFields => _valueFields.Values.ToList();

    IReadOnlyList<IDataReferenceFieldDescriptor> IDataFields.OwnershipFields => _ownershipFields.Values.ToList();

    IReadOnlyList<IDataReferenceFieldDescriptor> IDataFields.ReferenceFields => _referenceFields.Values.ToList();

    IReadOnlyList<IDataReferenceCollectionFieldDescriptor> IDataFields.ReferenceCollectionFields => _referenceCollectionFields.Values.ToList();

    IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> IDataFields.ReferenceDictionaryFields => _referenceDictionaryFields.Values.ToList();

    /// <summary>
    /// Dictionary.Add throws ArgumentException if a value field with the same FieldId is already
    /// registered, so each value field id can appear only once per data object.
    /// </summary>
    protected DataValueField<TValue> NewValueField<TValue>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        var field = new DataValueField<TValue>(fieldId);

        _valueFields.Add(field.FieldId, field);

        return field;
    }

    /// <summary>
    /// TCloner only selects the descriptor's generic type. The descriptor is stored among the
    /// reference fields, not among the ownership fields.
    /// </summary>
    protected DataReferenceField<TReference, TReadOnlyReference> NewReferenceField<TReference, TReadOnlyReference, TCloner>(DataReferenceFieldId fieldId)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        var field = new DataReferenceField<TReference, TReadOnlyReference, TCloner>(fieldId);

        _referenceFields.Add(field.FieldId, field);

        return field;
    }

    /// <summary>
    /// ProductData uses this for ProductInstances, Families and ModelViews; registering a second
    /// collection with an equal id throws from Dictionary.Add.
    /// </summary>
    protected DataReferenceCollectionField<TReference, TReadOnlyReference> NewReferenceCollectionField<TReference, TReadOnlyReference, TCloner>(DataReferenceCollectionFieldId fieldId)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        var field = new DataReferenceCollectionField<TReference, TReadOnlyReference, TCloner>(fieldId);

        _referenceCollectionFields.Add(field.FieldId, field);

        return field;
    }

    /// <summary>
    /// Unlike the other factories, this one takes a plain string id. The dictionary is keyed by the
    /// descriptor's FieldId, of type DataReferenceDictionaryFieldId.
    /// </summary>
    protected DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference> NewReferenceDictionaryField<TKey, TReference, TReadOnlyReference, TCloner>(string fieldId)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
        where TCloner : IConcurrentDataPropertyReferenceCloner<TReadOnlyReference>
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        var field = new DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference, TCloner>(fieldId);

        _referenceDictionaryFields.Add(field.FieldId, field);

        return field;
    }

    /// <summary>
    /// Ownership fields have no cloner type parameter and go into their own dictionary. That
    /// dictionary shares its key type with the reference fields, so one id can be registered once
    /// as ownership and once as reference.
    /// </summary>
    protected DataOwnershipField<TReference, TReadOnlyReference> NewOwnershipField<TReference, TReadOnlyReference>(string fieldId)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        var field = new DataOwnershipField<TReference, TReadOnlyReference>(fieldId);

        _ownershipFields.Add(field.FieldId, field);

        return field;
    }

    /// <summary>
    /// The result is not added to any dictionary, so transient collections never show up through
    /// IDataFields, and the derived class must keep the returned object itself.
    /// </summary>
    protected TransientReferenceCollectionField<TReference, TReadOnlyReference> NewTransientReferenceCollectionField<TReference, TReadOnlyReference>(TransientReferenceCollectionFieldId fieldId)
        where TReference : class, IReadWriteRepositoryObject
        where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);

        return new TransientReferenceCollectionField<TReference, TReadOnlyReference>(fieldId);
    }

    /// <summary>
    /// The dictionaries are set by field initializers, which run before any constructor body,
    /// including the derived one. This is what lets a derived constructor such as ProductData's
    /// call the factories.
    /// </summary>
    private readonly Dictionary<DataValueFieldId, IDataValueFieldDescriptor> _valueFields = [];

    private readonly Dictionary<DataReferenceFieldId, IDataReferenceFieldDescriptor> _ownershipFields = [];

    private readonly Dictionary<DataReferenceFieldId, IDataReferenceFieldDescriptor> _referenceFields = [];

    private readonly Dictionary<DataReferenceCollectionFieldId, IDataReferenceCollectionFieldDescriptor> _referenceCollectionFields = [];

    private readonly Dictionary<DataReferenceDictionaryFieldId, IDataReferenceDictionaryFieldDescriptor> _referenceDictionaryFields = [];
}
