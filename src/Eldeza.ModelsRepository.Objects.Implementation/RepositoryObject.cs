using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ModelsRepository.Objects.Implementation
{
  /// <summary>
  /// Base class for repository objects.
  /// </summary>
  /// <typeparam name="TObjectData">Type of data fields.</typeparam>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public abstract class RepositoryObject<TObjectData> : IRepositoryObject<TObjectData>, IReadWriteRepositoryObject, IReadOnlyRepositoryObject, IRepositoryObjectReflection where TObjectData : class, IDataFields, new()
  {
    #region Private fields

    /// <summary>
    /// Cached on first read of ChildContextId and never reset; Id is get-only, so the cached
    /// context stays valid for the object's lifetime.
    /// </summary>
    private InstanceContextId? m_ChildContextId;

    #endregion

    #region Protected

    /// <summary>
    /// Identifier of the context of this repository object.
    /// </summary>
    protected InstanceContextId ChildContextId => m_ChildContextId ?? (m_ChildContextId = this is IContextBoundaryObject ? Id.ToContextId() : Id.ContextId);

    /// <summary>
    /// Gets access to the data of the repository connection.
    /// </summary>
    protected IRepositoryConnectionDataAccess ConnectionDataAccess { get; }

    #endregion

    #region IRepositoryObject<TObjectData> Members

    /// <summary>
    /// Identifier of the repository object.
    /// </summary>
    public InstanceId Id { get; }

    /// <summary>
    /// Descriptor of the object data.
    /// </summary>
    public IDataDescriptor DataDescriptor { get; }

    #endregion

    #region Protected

    /// <summary>
    /// Object data.
    /// </summary>
    protected TObjectData Data { get; }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="id">Identifier of the repository object.</param>
    /// <param name="connectionDataAccess">Data access of the repository connection.</param>
    /// <param name="dataDescriptor">Descriptor of the data fields.</param>
    protected RepositoryObject(in InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<RepositoryObject<TObjectData>, TObjectData, IReadWriteRepositoryObject, IReadOnlyRepositoryObject> dataDescriptor)
    {
      ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
      ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
      // The data fields come from the descriptor, so objects built from one descriptor share a
      // single Data instance.
      Data = dataDescriptor.Data;
      Id = id;
      ConnectionDataAccess = connectionDataAccess;
      DataDescriptor = dataDescriptor;
    }

    #endregion

    #region IReadOnlyRepositoryObject Members

    /// <summary>
    /// Connection token.
    /// </summary>
    public IRepositoryConnectionToken ConnectionToken => ConnectionDataAccess.ConnectionToken;

    #endregion

    #region IRepositoryObject Members

    /// <summary>
    /// Gets read-only projection of this object.
    /// </summary>
    /// <returns>A read-only view of the read-write repository object.</returns>
    public IReadOnlyRepositoryObject AsReadOnly() => this;

    /// <summary>
    /// Gets the object reflection (not bind to <see cref="IReadOnlyRepositoryObject"/> interface implementations).
    /// </summary>
    /// <returns>The object reflection.</returns>
    [ExcludeFromCodeCoverage]
    IReadOnlyRepositoryObjectReflection IReadOnlyRepositoryObject.GetObjectReflection() => this;

    /// <summary>
    /// Gets the object reflection (not bind to <see cref="IRepositoryObject"/> interface implementations).
    /// </summary>
    /// <returns>The object reflection.</returns>
    public IRepositoryObjectReflection GetObjectReflection() => this;

    #endregion

    #region IReadOnlyRepositoryObjectReflection Members

    /// <summary>
    /// Gets data read access of the current repository connection.
    /// </summary>
    /// <returns>Data read access of the repository connection.</returns>
    private IDataProviderReadAccess ReadAccess() => ConnectionDataAccess.ReadAccess();

    #endregion

    #region IRepositoryObjectReflection Members

    /// <summary>
    /// Gets data write access of the current repository connection.
    /// </summary>
    /// <returns>Data write access of the repository connection.</returns>
    private IDataProviderWriteAccess WriteAccess() => ConnectionDataAccess.WriteAccess();

    #endregion

    #region IReadOnlyRepository Members

    #region Data access

    /// <summary>
    /// Gets the value of the data field of a repository object.
    /// </summary>
    /// <typeparam name="TValue">Value type.</typeparam>
    [return: MaybeNull]
    public TValue GetValue<TValue>(DataValueFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The value is read through this object's data object id, so every instance in every context
      // shares one stored value.
      var value = ReadAccess().GetValue<TValue>(Id.DataObjectId, field);
      // A null stored value is raised as an error rather than returned, even though the return is
      // marked MaybeNull.
      ThrowIf.Variable.IsNull(value, "val");
      return value;
    }

    /// <summary>
    /// Gets the value of the data field of a repository object.
    /// </summary>
    /// <typeparam name="TValue">Value type.</typeparam>
    [return: MaybeNull]
    protected TValue GetValue<TValue>(DataValueField<TValue> field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetValue<TValue>(field.FieldId);
    }

    /// <summary>
    /// Sets the value of the data field of a repository object.
    /// </summary>
    /// <typeparam name="TValue">Value type.</typeparam>
    /// <param name="field">Data field.</param>
    /// <param name="value">Value.</param>
    protected void SetValue<TValue>(DataValueField<TValue> field, TValue value)
    {
      // Null values are rejected, so a value field cannot be cleared through SetValue.
      ThrowIf.Argument.IsNull(value, nameof(value));
      ThrowIf.Argument.IsNull(field, nameof(field));
      SetValue(field.FieldId, value);
    }

    /// <summary>
    /// Sets the value of the data field of a repository object.
    /// </summary>
    /// <typeparam name="TValue">Value type.</typeparam>
    /// <param name="field">Data field.</param>
    /// <param name="value">Value.</param>
    public void SetValue<TValue>(DataValueFieldId field, TValue value)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(value, nameof(value));
      WriteAccess().SetValue(Id.DataObjectId, field, value);
    }

    #endregion

    #region Ownership link

    /// <summary>
    /// Gets the owner object references.
    /// </summary>
    /// <typeparam name="TReference">Referenced type.</typeparam>
    [return: MaybeNull]
    protected TReference GetOwnershipObject<TReference, TReadOnlyReference>(DataOwnershipField<TReference, TReadOnlyReference> field, InstanceContextId contextId = null)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      var referenceId = ReadAccess().GetReferenceId(Id.DataObjectId, field.FieldId);
      // An ownership field must always hold a reference; a missing owner is an error, unlike the
      // plain reference getters, which return null.
      ThrowIf.Variable.IsNull(referenceId, $"Can't find data for {field.FieldId} field");
      // An explicit contextId overrides this object's child context; when it is null, the owner is
      // resolved in ChildContextId.
      return ConnectionDataAccess.GetObject<TReference>(new InstanceId(referenceId, contextId ?? ChildContextId));
    }

    #endregion

    #region Object reference

    /// <summary>
    /// Gets an object reference.
    /// </summary>
    /// <typeparam name="TReference">Referenced type.</typeparam>
    /// <param name="id">Reference identifier.</param>
    /// <returns>Reference object or null.</returns>
    protected TReference GetObjectInOwnContext<TReference>(RepositoryObjectId id) where TReference : class, IReadWriteRepositoryObject
    {
      ThrowIf.Argument.IsNull(id, nameof(id));
      // The referenced object is always placed in this object's child context, with no option to
      // override it.
      return ConnectionDataAccess.GetObject<TReference>(new InstanceId(id, ChildContextId));
    }

    /// <summary>
    /// Gets an object reference.
    /// </summary>
    /// <typeparam name="T">Referenced type.</typeparam>
    /// <param name="field">Reference filed.</param>
    /// <param name="contextId">The context where the reference object will be returned.</param>
    /// <returns>Reference object or null.</returns>
    [return: MaybeNull]
    public T GetReferenceObject<T>(DataReferenceFieldId field, InstanceContextId contextId = null) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      var referenceId = ReadAccess().GetReferenceId(Id.DataObjectId, field);
      // An empty reference field yields null rather than an error.
      if (referenceId != null)
        return ConnectionDataAccess.GetObject<T>(new InstanceId(referenceId, contextId ?? ChildContextId));
      return null;
    }

    /// <summary>
    /// An explicit interface entry that forwards to the public getter, including its contextId
    /// override.
    /// </summary>
    [return: MaybeNull]
    T IReadOnlyRepositoryObjectReflection.GetReadOnlyReferenceObject<T>(DataReferenceFieldId field, InstanceContextId? contextId)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetReferenceObject<T>(field, contextId);
    }

    /// <summary>
    /// Sets an object reference.
    /// </summary>
    /// <typeparam name="T">Referenced type.</typeparam>
    /// <param name="field">Reference filed.</param>
    /// <param name="referencedObject">Reference object or null.</param>
    public void SetReferenceObject<T>(DataReferenceFieldId field, T referencedObject) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Passing null clears the reference; only the data object id is stored, so the context of
      // the referenced object is lost.
      WriteAccess().SetReferenceId(Id.DataObjectId, field, referencedObject?.Id.DataObjectId);
    }

    /// <summary>
    /// Gets an object reference.
    /// </summary>
    /// <typeparam name="TReference">Read-write reference.</typeparam>
    /// <typeparam name="TReadOnlyReference">Read-only reference.</typeparam>
    /// <param name="field">Reference descriptor.</param>
    /// <returns>An object reference.</returns>
    [return: MaybeNull]
    protected TReference GetReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, InstanceContextId contextId = null)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      var referenceId = ReadAccess().GetReferenceId(Id.DataObjectId, field.FieldId);
      if (referenceId != null)
        return ConnectionDataAccess.GetObject<TReference>(new InstanceId(referenceId, contextId ?? ChildContextId));
      return null;
    }

    /// <summary>
    /// Gets read-only object reference.
    /// </summary>
    /// <typeparam name="TReference">Read-write reference.</typeparam>
    /// <typeparam name="TReadOnlyReference">Read-only reference.</typeparam>
    /// <param name="field">Reference descriptor.</param>
    /// <returns>Read-only reference object.</returns>
    [return: MaybeNull]
    protected TReadOnlyReference GetReadOnlyReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, InstanceContextId contextId = null)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      var referenceId = ReadAccess().GetReferenceId(Id.DataObjectId, field.FieldId);
      if (referenceId != null)
        return ConnectionDataAccess.GetObject<TReadOnlyReference>(new InstanceId(referenceId, contextId ?? ChildContextId));
      return null;
    }

    /// <summary>
    /// Sets an object reference.
    /// </summary>
    /// <typeparam name="TReference">Read-write reference.</typeparam>
    /// <typeparam name="TReadOnlyReference">Read-only reference.</typeparam>
    /// <param name="field">Reference descriptor.</param>
    /// <param name="referencedObject">Reference object or null.</param>
    protected void SetReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, TReference referencedObject)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Like the public overload, null clears the field; only the data object id is kept.
      ConnectionDataAccess.WriteAccess().SetReferenceId(Id.DataObjectId, field.FieldId, referencedObject?.Id.DataObjectId);
    }

    /// <summary>
    /// Sets an object reference to read-only referenced object.
    /// </summary>
    /// <typeparam name="TReference">Read-write reference.</typeparam>
    /// <typeparam name="TReadOnlyReference">Read-only reference.</typeparam>
    /// <param name="field">Reference descriptor.</param>
    /// <param name="referencedObject">Reference object or null.</param>
    protected void SetReferenceObject<TReference, TReadOnlyReference>(DataReferenceField<TReference, TReadOnlyReference> field, TReadOnlyReference referencedObject)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The read-only reference is cast to IRepositoryObject to reach its Id; null still passes
      // through and clears the field.
      ConnectionDataAccess.WriteAccess().SetReferenceId(Id.DataObjectId, field.FieldId, ((IRepositoryObject)referencedObject)?.Id.DataObjectId);
    }

    #endregion

    #region Collection references

    #region Data

    /// <summary>
    /// Gets object references from a collection of references.
    /// </summary>
    /// <typeparam name="T">Reference type.</typeparam>
    /// <param name="field">Reference collection identifier.</param>
    /// <returns>A collection of references.</returns>
    public IEnumerable<T> GetCollectionReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The query is deferred, so ids are read from storage when the result is first enumerated,
      // not when this method is called. Each element is resolved in this object's child context.
      return ReadAccess().GetReferenceIds(Id.DataObjectId, field).AsEnumerable().Select(id => ConnectionDataAccess.GetObject<T>(new InstanceId(id, ChildContextId)));
    }

    /// <summary>
    /// Gets a collection of references.
    /// </summary>
    /// <typeparam name="T">Reference type.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <returns>A collection of references.</returns>
    public IEnumerable<T> GetCollectionReferences<T>(TransientReferenceCollectionFieldId field) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Transient collections are keyed by the full instance id, not the data object id, so each
      // context keeps its own contents; an element is read in the owner's own context, so its values are the owner's.
      return ConnectionDataAccess.TransientReadAccess().GetReferenceIds(Id, field).AsEnumerable().Select(id => ConnectionDataAccess.GetObject<T>(new InstanceId(id, Id.ToContextId())));
    }

    /// <summary>
    /// Gets the fist reference of the collection was found by the predicate.
    /// </summary>
    /// <typeparam name="T">Type of the reference.</typeparam>
    /// <typeparam name="TState">Type of the state paste to predicate.</typeparam>
    /// <param name="field">Reference collection field.</param>
    /// <param name="state">State.</param>
    /// <param name="predicate">Predicate function.</param>
    /// <returns>First founded object reference or null.</returns>
    [return: MaybeNull]
    protected T FirstOrDefaultReference<T, TState>(TransientReferenceCollectionFieldId field, TState state, Func<IRepositoryConnectionDataAccess, InstanceId, TState, bool> predicate) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      // The loop stops at the first match, so the predicate runs only until a match is found. It
      // receives instance ids, which lets it test an element without materialising the object.
      foreach (var referenceId in ConnectionDataAccess.TransientReadAccess().GetReferenceIds(Id, field))
      {
        var objectId = new InstanceId(referenceId, Id.ToContextId());
        // The object is built only for the element that matches.
        if (predicate(ConnectionDataAccess, objectId, state))
          return ConnectionDataAccess.GetObject<T>(objectId);
      }

      return null;
    }

    /// <summary>
    /// Gets the indicator, is there any references in the collection which meets predicate condition.
    /// </summary>
    /// <typeparam name="TState">Type of the state paste to predicate.</typeparam>
    /// <param name="field">Reference collection field.</param>
    /// <param name="state">State.</param>
    /// <param name="predicate">Predicate function.</param>
    /// <returns>True if any reference meets the predicate condition; otherwise, false.</returns>
    protected bool ContainsReference<TState>(TransientReferenceCollectionFieldId field, TState state, Func<IRepositoryConnectionDataAccess, InstanceId, TState, bool> predicate)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      // This uses the same predicate rules as FirstOrDefaultReference, but no object is ever
      // built.
      foreach (var referenceId in ConnectionDataAccess.TransientReadAccess().GetReferenceIds(Id, field))
      {
        var objectId = new InstanceId(referenceId, Id.ToContextId());
        if (predicate(ConnectionDataAccess, objectId, state))
          return true;
      }

      return false;
    }


    /// <summary>
    /// Gets set of references.
    /// </summary>
    /// <typeparam name="T">Reference type.</typeparam>
    /// <param name="field">Reference set identifier.</param>
    /// <returns>A set of references.</returns>
    IEnumerable<T> IReadOnlyRepositoryObjectReflection.GetReadOnlyCollectionReferences<T>(DataReferenceCollectionFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetCollectionReferences<T>(field);
    }

    #endregion

    #region Code

    /// <summary>
    /// Adds reference to the collection.
    /// </summary>
    /// <typeparam name="T">Reference type.</typeparam>
    /// <param name="field">Reference collection identifier.</param>
    /// <param name="referenceObject">Reference itemObject.</param>
    public void AddToReferenceCollection<T>(DataReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(referenceObject, nameof(referenceObject));
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The referenced object's context is discarded; only its data object id is stored in the
      // collection.
      WriteAccess().AddReferenceIdToCollectionField(Id.DataObjectId, field, referenceObject.Id.DataObjectId);
    }

    /// <summary>
    /// Attempts to remove an object from the specified attribute collection.
    /// </summary>
    /// <typeparam name="T">Element type.</typeparam>
    /// <param name="field">Attribute collection identifier.</param>
    /// <param name="referenceObject">Reference itemObject.</param>
    public void RemoveFromReferenceCollection<T>(DataReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(referenceObject, nameof(referenceObject));
      WriteAccess().RemoveReferenceIdFromCollectionField(Id.DataObjectId, field, referenceObject.Id.DataObjectId);
    }

    /// <summary>
    /// Attempts to remove an object from the specified attribute collection.
    /// </summary>
    /// <param name="field">Attribute collection identifier.</param>
    /// <param name="referenceObjectId">Reference object identifier.</param>
    public void RemoveFromReferenceCollection(DataReferenceCollectionFieldId field, RepositoryObjectId referenceObjectId)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(referenceObjectId, nameof(referenceObjectId));
      WriteAccess().RemoveReferenceIdFromCollectionField(Id.DataObjectId, field, referenceObjectId);
    }

    /// <summary>
    /// Checks if the specified object exists in the set of references.
    /// </summary>
    /// <param name="field">The identifier of the attribute collection.</param>
    /// <param name="itemObject">The object to check for existence.</param>
    /// <returns>True if the object exists in the set; otherwise, false.</returns>
    public bool ContainsInReferenceCollection<T>(DataReferenceCollectionFieldId field, T itemObject) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(itemObject, nameof(itemObject));
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Membership is checked by data object id only, so the same object seen from any context
      // counts as contained.
      return ReadAccess().ContainsInReferencesIds(Id.DataObjectId, field, itemObject.Id.DataObjectId);
    }

    /// <summary>
    /// Determines whether a reference collection contains the object with the specified identifier.
    /// </summary>
    /// <param name="field">The data reference collection field descriptor.</param>
    /// <param name="repositoryObjectId">The identifier of the repository object.</param>
    /// <returns>True if the collection contains the object; otherwise, false.</returns>
    public bool ContainsInReferenceCollection(DataReferenceCollectionFieldId field, RepositoryObjectId repositoryObjectId)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
      return ReadAccess().ContainsInReferencesIds(Id.DataObjectId, field, repositoryObjectId);
    }

    /// <summary>
    /// Determines whether a transient reference collection contains the object with the specified identifier.
    /// </summary>
    /// <param name="field">The data reference collection field descriptor.</param>
    /// <param name="repositoryObjectId">The identifier of the repository object.</param>
    /// <returns>True if the collection contains the object; otherwise, false.</returns>
    public bool ContainsInReferenceCollection(TransientReferenceCollectionFieldId field, RepositoryObjectId repositoryObjectId)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
      // The lookup uses this object's full instance id, so only the transient collection for this
      // context is searched.
      return ConnectionDataAccess.TransientReadAccess().ContainsInReferencesIds(Id, field, repositoryObjectId);
    }

    /// <summary>
    /// Gets the number of elements in a reference collection.
    /// </summary>
    /// <param name="field">The reference collection field.</param>
    /// <returns>The number of elements in the reference collection.</returns>
    public int LengthOfReferenceCollection(DataReferenceCollectionFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return ReadAccess().GetReferencesCount(Id.DataObjectId, field);
    }

    /// <summary>
    /// Adds an object to the transient collection of references.
    /// </summary>
    /// <param name="field">The identifier of the attribute collection.</param>
    /// <param name="referenceObject">The object to add to the collection.</param>
    /// <returns>The added object in the context of this object.</returns>
    public T AddToReferenceCollection<T>(TransientReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(referenceObject, nameof(referenceObject));
      ThrowIf.Argument.IsNull(field, nameof(field));
      var referenceObjectId = referenceObject.Id.DataObjectId;
      // The entry is stored under this object's full instance id, so it is visible only in this
      // context.
      ConnectionDataAccess.TransientWriteAccess().AddReferenceIdToCollectionField(Id, field, referenceObjectId);
      // The return value is the added object placed in this object's child context, which may
      // differ from the instance that was passed in.
      return ConnectionDataAccess.GetObject<T>(new InstanceId(referenceObjectId, Id.ToContextId()));
    }

    /// <summary>
    /// Attempts to remove an object from the specified attribute collection.
    /// </summary>
    /// <typeparam name="T">Element type.</typeparam>
    /// <param name="field">Attribute collection identifier.</param>
    /// <param name="referenceObject">Reference itemObject.</param>
    public bool RemoveFromReferenceCollection<T>(TransientReferenceCollectionFieldId field, T referenceObject) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      ThrowIf.Argument.IsNull(referenceObject, nameof(referenceObject));
      // Returns whether an entry was removed; the data-collection overloads return nothing.
      return ConnectionDataAccess.TransientWriteAccess().RemoveReferenceIdFromCollectionField(Id, field, referenceObject.Id.DataObjectId);
    }

    /// <summary>
    /// Attempts to remove an object from the specified attribute collection.
    /// </summary>
    /// <param name="field">Attribute collection identifier.</param>
    /// <param name="referencedId">Reference object identifier.</param>
    public bool RemoveFromReferenceCollection(TransientReferenceCollectionFieldId field, RepositoryObjectId referencedId)
    {
      ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
      ThrowIf.Argument.IsNull(field, nameof(field));
      return ConnectionDataAccess.TransientWriteAccess().RemoveReferenceIdFromCollectionField(Id, field, referencedId);
    }

    /// <summary>
    /// Clears the reference collection by removing all references.
    /// </summary>
    /// <param name="field">The transient reference collection field to clear.</param>
    public void ClearReferenceCollection(TransientReferenceCollectionFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Only this context's transient collection is cleared.
      ConnectionDataAccess.TransientWriteAccess().ClearReferenceCollectionField(Id, field);
    }

    /// <summary>
    /// Gets the number of elements in a reference collection.
    /// </summary>
    /// <param name="field">The reference collection field.</param>
    /// <returns>The number of elements in the reference collection.</returns>
    public int LengthOfReferenceCollection(TransientReferenceCollectionFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return ConnectionDataAccess.TransientReadAccess().GetReferencesCount(Id, field);
    }

    #endregion

    #endregion

    #region Dictionary references

    #region Data

    /// <summary>
    /// Gets read-only references from the dictionary.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Referenced object type.</typeparam>
    /// <param name="field">Dictionary field identifier.</param>
    /// <returns>A collection of references.</returns>
    public IEnumerable<KeyValuePair<TKey, TValue>> GetReadOnlyDictionaryReferences<TKey, TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetDictionaryReferences<TKey, TValue>(field);
    }

    /// <summary>
    /// Gets read-only referenced objects of the dictionary.
    /// </summary>
    /// <typeparam name="TValue">Referenced object type.</typeparam>
    /// <param name="field">Dictionary field identifier.</param>
    /// <returns>A collection of references.</returns>
    public IEnumerable<TValue> GetReadOnlyDictionaryReferenceValues<TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The query is deferred, and each value is resolved in this object's child context.
      return ReadAccess().GetReferenceIdsFromDictionary(Id.DataObjectId, field).Select(id => ConnectionDataAccess.GetObject<TValue>(new InstanceId(id, ChildContextId)));
    }

    /// <summary>
    /// Gets references from the dictionary.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Referenced object type.</typeparam>
    /// <param name="field">Dictionary field identifier.</param>
    /// <returns>A collection of references.</returns>
    public IEnumerable<KeyValuePair<TKey, TValue>> GetDictionaryReferences<TKey, TValue>(DataReferenceDictionaryFieldId field) where TValue : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Keys pass through unchanged, while values are resolved in the child context when
      // enumerated.
      return ReadAccess().GetReferenceDictionaryIds<TKey>(Id.DataObjectId, field).AsEnumerable().Select(pair => new KeyValuePair<TKey, TValue>(pair.Key, ConnectionDataAccess.GetObject<TValue>(new InstanceId(pair.Value, ChildContextId))));
    }

    /// <summary>
    /// Gets a reference from the dictionary.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Referenced object type.</typeparam>
    /// <param name="field">Dictionary field identifier.</param>
    /// <param name="key">Dictionary key.</param>
    /// <param name="value">An output parameter that represents a repository object by the key or null if dictionary entry doesn't exist.</param>
    /// <returns>Indicator of a dictionary entry has been successfully returned and written in the output parameter.</returns>
    public bool TryGetDictionaryReference<TKey, TValue>(DataReferenceDictionaryFieldId field, TKey key, [MaybeNullWhen(false)] out TValue value) where TValue : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(key, nameof(key));
      ThrowIf.Argument.IsNull(field, nameof(field));

      // A missing key leaves the out value null and returns false; nothing is thrown.
      if (ReadAccess().TryGetDictionaryReferenceId<TKey>(Id.DataObjectId, field, key, out var objectId))
      {
        value = ConnectionDataAccess.GetObject<TValue>(new InstanceId(objectId, ChildContextId));
        return true;
      }

      value = null;
      return false;
    }

    /// <summary>
    /// Gets the number of references collection's entries.
    /// </summary>
    /// <param name="field">The dictionary field containing the references.</param>
    /// <returns>The number of references in the collection.</returns>
    public int GetDictionaryReferencesCount(DataReferenceDictionaryFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return ReadAccess().GetReferenceDictionaryIdsCount(Id.DataObjectId, field);
    }

    #endregion

    #region Code

    /// <summary>
    /// Sets an item in the reference dictionary with the specified key.
    /// </summary>
    /// <typeparam name="TKey">The type of the dictionary key.</typeparam>
    /// <typeparam name="TValue">The type of the item to set.</typeparam>
    /// <param name="dictionaryFieldId">The identifier of the dictionary field.</param>
    /// <param name="key">The key of the dictionary entry to set.</param>
    /// <param name="item">The item value to set.</param>
    public void SetToReferenceDictionary<TKey, TValue>(DataReferenceDictionaryFieldId dictionaryFieldId, TKey key, TValue item) where TValue : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(item, nameof(item));
      ThrowIf.Argument.IsNull(key, nameof(key));
      ThrowIf.Argument.IsNull(dictionaryFieldId, nameof(dictionaryFieldId));
      // Values may not be null, so an entry is removed with RemoveFromReferenceDictionary rather
      // than set to null.
      WriteAccess().SetReferenceIdToDictionaryField<TKey>(Id.DataObjectId, dictionaryFieldId, key, item.Id.DataObjectId);
    }

    /// <summary>
    /// Removes an entry from the reference dictionary with the specified key.
    /// </summary>
    /// <typeparam name="TKey">The type of the dictionary key.</typeparam>
    /// <param name="dictionaryFieldId">The identifier of the dictionary field.</param>
    /// <param name="key">The key of the dictionary entry to remove.</param>
    public void RemoveFromReferenceDictionary<TKey>(DataReferenceDictionaryFieldId dictionaryFieldId, TKey key)
    {
      ThrowIf.Argument.IsNull(key, nameof(key));
      ThrowIf.Argument.IsNull(dictionaryFieldId, nameof(dictionaryFieldId));
      WriteAccess().RemoveReferenceIdFromDictionaryField<TKey>(Id.DataObjectId, dictionaryFieldId, key);
    }

    #endregion

    #endregion

    #region Backward links

    #region Data

    /// <summary>
    /// Gets the first or default backward reference.
    /// </summary>
    /// <typeparam name="T">Reference type.</typeparam>
    /// <param name="field">Backward reference collection descriptor.</param>
    /// <returns>First or default backward reference.</returns>
    [return: MaybeNull]
    protected T GetFirstOrDefaultBackwardReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Only the first backward reference is materialised; the loop returns on its first pass and
      // the rest are never read.
      foreach (var id in ReadAccess().GetBackwardReferenceIds(Id.DataObjectId, field))
        return ConnectionDataAccess.GetObject<T>(new InstanceId(id));

      return null;
    }

    /// <summary>
    /// Gets backward bound reference collection.
    /// </summary>
    /// <typeparam name="T">Type of the reference item.</typeparam>
    /// <param name="field">Backward reference collection descriptor.</param>
    /// <returns>Backward bound reference collection.</returns>
    public IEnumerable<T> GetBackwardReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Objects are fetched as IReadWriteRepositoryObject and filtered with OfType, so referrers
      // of another type are skipped instead of failing a cast. The result may therefore hold fewer
      // items than there are backward ids.
      return ReadAccess().GetBackwardReferenceIds(Id.DataObjectId, field).AsEnumerable().Select(id => ConnectionDataAccess.GetObject<IReadWriteRepositoryObject>(new InstanceId(id))).OfType<T>();
    }

    /// <summary>
    /// Gets backward bound reference.
    /// </summary>
    /// <typeparam name="T">Type of the referenced object.</typeparam>
    /// <param name="field">Backward reference field descriptor.</param>
    /// <returns>Backward bound reference.</returns>
    public IEnumerable<T> GetBackwardReferences<T>(DataReferenceFieldId field) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // Same as the collection overload: resolved without a context and filtered by type, so an
      // unrelated referrer is dropped silently.
      return ReadAccess().GetBackwardReferenceIds(Id.DataObjectId, field).AsEnumerable().Select(id => ConnectionDataAccess.GetObject<IReadWriteRepositoryObject>(new InstanceId(id))).OfType<T>();
    }

    /// <summary>
    /// Gets backward bound reference.
    /// </summary>
    /// <typeparam name="T">Type of the referenced object.</typeparam>
    /// <param name="field">Backward reference field descriptor.</param>
    /// <returns>Backward bound reference.</returns>
    IEnumerable<T> IReadOnlyRepositoryObjectReflection.GetReadOnlyBackwardReferences<T>(DataReferenceFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetBackwardReferences<T>(field);
    }

    /// <summary>
    /// Gets backward bound reference.
    /// </summary>
    /// <typeparam name="T">Type of the referenced object.</typeparam>
    /// <param name="field">Backward reference field descriptor.</param>
    /// <returns>Backward bound reference.</returns>
    IEnumerable<T> IReadOnlyRepositoryObjectReflection.GetReadOnlyBackwardReferences<T>(DataReferenceCollectionFieldId field)
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetBackwardReferences<T>(field);
    }

    #endregion

    #endregion

    #endregion

    #region IReadWriteRepository Members

    #region Collection references

    /// <summary>
    /// Gets collection of references.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <returns>Reference collection.</returns>
    protected IReferenceCollection<TReference> GetCollection<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The wrapper is built over this object's reflection, so every operation on it goes through
      // the accessors above; a new wrapper is created on each call.
      return new ReferenceCollection<TReference>(GetObjectReflection(), field.FieldId);
    }

    /// <summary>
    /// Gets collection of references.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <returns>Reference collection.</returns>
    protected ITransientReferenceCollection<TReference> GetCollection<TReference, TReadOnlyReference>(TransientReferenceCollectionField<TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // A new transient wrapper is created on each call; its contents depend on this object's
      // instance id, so each context sees different items.
      return new TransientReferenceCollection<TReference>(GetObjectReflection(), field.FieldId);
    }

    #endregion

    #region Dictionary references

    /// <summary>
    /// Gets dictionary of references.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <param name="field">Reference dictionary descriptor.</param>
    /// <returns>Reference dictionary.</returns>
    protected IReferenceDictionary<TKey, TReference> GetDictionary<TKey, TReference, TReadOnlyReference>(DataReferenceDictionaryFieldDescriptor<TKey, TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      // A new dictionary wrapper is created on each call; entries are read through this object at
      // access time.
      return new ReferenceDictionary<TKey, TReference>(GetObjectReflection(), field.FieldId);
    }

    #endregion

    #region Collection references

    /// <summary>
    /// Gets collection of references.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <returns>Collection of references.</returns>
    protected IEnumerable<TReference> GetCollectionReferences<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetCollectionReferences<TReference>(field.FieldId);
    }

    /// <summary>
    /// Check for contains the reference in the collection, ignoring the generated identifier.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <param name="reference">Reference to the object.</param>
    /// <returns>Contains or not the reference in the collection, ignoring the generated identifier.</returns>
    protected bool ContainsInReferenceCollectionIgnoringGeneratedId<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, TReadOnlyReference reference)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(reference, nameof(reference));
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The generated part of the id is stripped before the lookup, so a generated copy matches
      // the stored reference it was derived from.
      var referenceObjectId = ((IRepositoryObject)reference).Id.DataObjectId.WithoutGeneratedId();
      // Only a reference that lives in this object's child context can be in this object's
      // collection; a reference from any other context returns false without a read.
      if (((IRepositoryObject)reference).Id.ContextId == ChildContextId)
        return ReadAccess().ContainsInReferencesIds(Id.DataObjectId, field.FieldId, referenceObjectId);
      return false;
    }

    /// <summary>
    /// Gets the fist reference of the collection was found by the predicate.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <typeparam name="TState">Type of the state paste to predicate.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <param name="state">State.</param>
    /// <param name="predicate">Predicate function.</param>
    /// <returns>First founded object reference or null.</returns>
    [return: MaybeNull]
    protected TReference FirstOrDefaultReference<TReference, TReadOnlyReference, TState>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, TState state,
      Func<IRepositoryConnectionDataAccess, InstanceId, TState, bool> predicate)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      ThrowIf.Argument.IsNull(field, nameof(field));
      // The field id is checked separately because the lookup below takes FieldId directly.
      ThrowIf.Argument.IsNull(field.FieldId, nameof(field.FieldId));
      foreach (var referenceId in ReadAccess().GetReferenceIds(Id.DataObjectId, field.FieldId))
      {
        var objectId = new InstanceId(referenceId, ChildContextId);
        if (predicate(ConnectionDataAccess, objectId, state))
          return ConnectionDataAccess.GetObject<TReference>(objectId);
      }

      return null;
    }

    /// <summary>
    /// Gets collection of read-only references.
    /// </summary>
    /// <typeparam name="TReference">Type of the referenced object.</typeparam>
    /// <param name="field">Reference collection descriptor.</param>
    /// <returns>Collection of references.</returns>
    protected IEnumerable<TReadOnlyReference> GetCollectionReadOnlyReferences<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetCollectionReferences<TReadOnlyReference>(field.FieldId);
    }

    #endregion

    #region Cached references

    /// <summary>
    /// Attempts to retrieve the collection item ID from the cache based on the specified key.
    /// </summary>
    /// <typeparam name="TReference">The type of the repository object.</typeparam>
    /// <typeparam name="TReadOnlyReference">The type of the read-only repository object.</typeparam>
    /// <param name="field">The data reference collection field descriptor.</param>
    /// <param name="key">The key used to retrieve the collection item ID.</param>
    /// <param name="value">When this method returns, contains the collection item ID if found; otherwise, contains null.</param>
    /// <returns>True if the collection item ID is found in the cache; otherwise, false.</returns>
    protected bool TryGetCollectionItemFromCache<TReference, TReadOnlyReference, TKey>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, TKey key,
      [MaybeNullWhen(false)] out TReference value)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(key, nameof(key));
      ThrowIf.Argument.IsNull(field, nameof(field));

      // A hit can carry a null id, because PutCollectionItemToCache accepts a null value. That
      // null is passed back as a found entry with a null value, which tells "cached as absent"
      // apart from "not cached".
      if (ReadAccess().TryGetReferenceIdFromCache(Id.DataObjectId, field.FieldId, key, out var repositoryObjectId))
      {
        // A cached null gives true with a null value rather than false, so callers must check
        // value even when the call succeeds.
        if (repositoryObjectId == null)
          value = default;
        else
          value = ConnectionDataAccess.GetObject<TReference>(new InstanceId(repositoryObjectId, ChildContextId));

        return true;
      }

      value = null;
      return false;
    }

    /// <summary>
    /// Puts a collection item ID into the cache based on the specified key.
    /// </summary>
    /// <typeparam name="TReference">The type of the repository object.</typeparam>
    /// <typeparam name="TReadOnlyReference">The type of the read-only repository object.</typeparam>
    /// <param name="field">The data reference collection field descriptor.</param>
    /// <param name="key">The key used to store the collection item ID.</param>
    /// <param name="value">The collection item to be cached.</param>
    protected void PutCollectionItemToCache<TReference, TReadOnlyReference, TKey>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, TKey key, TReference value)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(key, nameof(key));
      ThrowIf.Argument.IsNull(field, nameof(field));
      // A null value stores a null id, which later reads back as a hit with a null object; this
      // lets a lookup that found nothing be cached.
      ReadAccess().PutReferenceIdToCache(Id.DataObjectId, field.FieldId, key, value?.Id.DataObjectId);
    }

    #endregion

    #region Transient reference collection

    /// <summary>
    /// Gets reference collection.
    /// </summary>
    /// <typeparam name="TReference">Reference class.</typeparam>
    /// <param name="field">Transient collection reference descriptor.</param>
    /// <returns>A collection of references.</returns>
    protected IEnumerable<TReference> GetCollectionReferences<TReference, TReadOnlyReference>(TransientReferenceCollectionField<TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetCollectionReferences<TReference>(field.FieldId);
    }

    /// <summary>
    /// Gets collection of read-only references.
    /// </summary>
    /// <typeparam name="TReference">Read-write type of the referenced object.</typeparam>
    /// <typeparam name="TReadOnlyReference">Read-only type of the referenced object.</typeparam>
    /// <param name="field">Transient collection reference descriptor.</param>
    /// <returns>Collection of read-only references.</returns>
    protected IEnumerable<TReadOnlyReference> GetCollectionReadOnlyReferences<TReference, TReadOnlyReference>(TransientReferenceCollectionField<TReference, TReadOnlyReference> field)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetCollectionReferences<TReadOnlyReference>(field.FieldId);
    }

    #endregion

    #region Generated reference collection

    /// <summary>
    /// Gets collection of references marked by generated identifiers.
    /// </summary>
    /// <typeparam name="TReference">Reference class.</typeparam>
    /// <param name="field">Transient collection reference descriptor.</param>
    /// <param name="count">Number of generated identifiers.</param>
    /// <returns>A collection of references.</returns>
    protected IEnumerable<TReference> GetGeneratedCollectionReferences<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, uint count)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetGeneratedCollectionReferencesInternal<TReference>(field.FieldId, count);
    }

    /// <summary>
    /// Gets collection of references marked by generated identifiers.
    /// </summary>
    /// <typeparam name="TReference">Read-write type of the referenced object.</typeparam>
    /// <typeparam name="TReadOnlyReference">Read-only type of the referenced object.</typeparam>
    /// <param name="field">Transient collection reference descriptor.</param>
    /// <param name="count">Number of generated identifiers.</param>
    /// <returns>Collection of generated read-only references.</returns>
    protected IEnumerable<TReadOnlyReference> GetGeneratedCollectionReadOnlyReferences<TReference, TReadOnlyReference>(DataReferenceCollectionField<TReference, TReadOnlyReference> field, uint count)
      where TReference : class, IReadWriteRepositoryObject
      where TReadOnlyReference : class, IReadOnlyRepositoryObject
    {
      ThrowIf.Argument.IsNull(field, nameof(field));
      return GetGeneratedCollectionReferencesInternal<TReadOnlyReference>(field.FieldId, count);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the property instance corresponding to the specified family and repository object as the owner.
    /// </summary>
    /// <param name="familyId">The family identifier.</param>
    /// <param name="propertyDescription">The property description to fetch the instance by.</param>
    /// <returns>The property instance or null if there is no such instance.</returns>
    protected IPropertyInstance GetPropertyInstance(in FamilyId familyId, IPropertyDescription propertyDescription)
    {
      ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
      return ConnectionDataAccess.GetPropertyInstance(familyId, propertyDescription);
    }

    #endregion

    #region NewObjectAtCollection

    /// <summary>
    /// Creates a new repository object and adds it into the collection at the same time.
    /// </summary>
    /// <typeparam name="T">The type of the repository object.</typeparam>
    /// <param name="ownerField">The collection field to add the new repository object.</param>
    /// <returns>The new repository object.</returns>
    public T NewObjectAtCollection<T>(DataReferenceCollectionFieldId ownerField) where T : class, IRepositoryObject
    {
      ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));
      // The new object is created in this object's model before it is linked.
      var result = NewObject<T>();
      // If adding to the collection throws, the new object still exists but is not in the
      // collection.
      AddToReferenceCollection(ownerField, result);
      return result;
    }

    #endregion

    #region Object base operations

    /// <summary>
    /// Gets the root object this repository object belongs to.
    /// </summary>
    /// <typeparam name="T">The type of the root repository object.</typeparam>
    /// <returns>The root repository object.</returns>
    public T GetRootObject<T>() where T : class, IRepositoryRootObject => ConnectionDataAccess.GetRootObject<T>(Id.DataObjectId.ModelId);

    /// <summary>
    /// Creates new object.
    /// </summary>
    /// <typeparam name="T">Object type.</typeparam>
    /// <returns>The new object.</returns>
    [return: NotNull]
    public T NewObject<T>() where T : class, IRepositoryObject => ConnectionDataAccess.NewObject<T>(Id.DataObjectId.ModelId);

    /// <summary>
    /// Creates new object.
    /// </summary>
    /// <typeparam name="T">Object type.</typeparam>
    /// <returns>The new object.</returns>
    [return: NotNull]
    T IRepositoryObjectReflection.NewObject<T>(IReadOnlyRepositoryObject cloneFrom)
    {

      ThrowIf.Argument.IsNull(cloneFrom, nameof(cloneFrom));
      // The clone is created in this object's model even when cloneFrom belongs to another model.
      return ConnectionDataAccess.NewObject<T>(Id.DataObjectId.ModelId, cloneFrom);
    }

    /// <summary>
    /// Checks if the referenced repository objects belong to the same repository connection as this one.
    /// </summary>
    /// <param name="otherObject">The referenced repository object.</param>
    /// <returns>True if the referenced repository objects belong to the same repository connection.</returns>
    public bool BelongToSameRepositoryConnection(IReadOnlyRepositoryObjectReflection otherObject)
    {
      ThrowIf.Argument.IsNull(otherObject, nameof(otherObject));
      // Connections are compared by token identity, not by equality.
      return ReferenceEquals(ConnectionDataAccess.ConnectionToken, otherObject.ConnectionToken);
    }

    /// <summary>
    /// Gets an enumerable of all instances of repository root objects belong to this connection.
    /// </summary>
    /// <typeparam name="TRoot">Root object type.</typeparam>
    /// <returns>An enumerable of all repository root object instances.</returns>
    public IEnumerable<TRoot> GetRootObjects<TRoot>() where TRoot : class, IRepositoryRootObject => ConnectionDataAccess.GetRootObjects<TRoot>();

    #endregion


    #region Instance values

    /// <summary>
    /// Provides a read-only dictionary of instance values for the current context of the object.
    /// </summary>
    /// <returns>A read-only dictionary of instance values.</returns>
    public ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues() => ReadAccess().GetCurrentContextInstanceValues(Id.DataObjectId);

    /// <summary>
    /// Retrieves a read-only set of data field IDs representing the open fields in the current context of the object.
    /// </summary>
    /// <returns>A read-only set of instance field IDs.</returns>
    public ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields() => ReadAccess().GetCurrentContextOpenedFields(Id.DataObjectId);

    /// <summary>
    /// Sets a value for a specified instance field.
    /// </summary>
    /// <typeparam name="T">The type of the data field value.</typeparam>
    /// <param name="fieldId">The identifier of the data field.</param>
    /// <param name="value">The value to be set for the data field.</param>
    public void SetInstanceValue<T>(InstanceFieldId fieldId, T value)
    {
      ThrowIf.Argument.IsNull(value, nameof(value));
      // The field id alone selects the target, and this object's id is not passed; null values are
      // rejected, and ClearInstanceValue is the way to remove a value.
      WriteAccess().SetInstanceValue(fieldId, value);
    }

    /// <summary>
    /// Sets an instance value (which will be cleared after the transaction is committed) to the specified field identifier.
    /// </summary>
    /// <typeparam name="T">The type of the fieldId value.</typeparam>
    /// <param name="fieldId">The identifier of the fieldId.</param>
    /// <param name="value">The value to be set.</param>
    /// <remarks>This method sets a value for the specified field identifier in the data model before a transaction is started, and it is reverted after the transaction was committed.</remarks>
    /// <exception cref="ArgumentNullException">Thrown if the value parameter is null.</exception>
    public void SetTransientInstanceValue<T>(InstanceFieldId fieldId, T value)
    {
      ThrowIf.Argument.IsNull(value, nameof(value));
      // This goes through transient write access, separate from the ordinary write path used by
      // SetInstanceValue.
      ConnectionDataAccess.TransientWriteAccess().SetInstanceValue(fieldId, value);
    }

    /// <summary>
    /// Clears the instance value for the specified data field.
    /// </summary>
    /// <param name="fieldId">The identifier of the data field.</param>
    public void ClearInstanceValue(InstanceFieldId fieldId) => WriteAccess().ClearInstanceValue(fieldId);

    /// <summary>
    /// Sets the open status for the instance value associated with the specified field identifier.
    /// </summary>
    /// <param name="fieldId">The identifier of the data field.</param>
    /// <param name="isOpened">A boolean value indicating whether the data field should be opened or closed.</param>
    void IRepositoryObjectReflection.SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpened) => WriteAccess().SetInstanceValueOpened(fieldId, isOpened);

    #endregion
    #region Instance objects

    /// <summary>
    /// Retrieves the read-only repository root object associated with the object.
    /// </summary>
    /// <returns>The read-only repository root object.</returns>
    public IReadOnlyRepositoryRootObject GetRootObject() => ConnectionDataAccess.GetRootObject<IReadOnlyRepositoryRootObject>(this.Id.DataObjectId.ModelId);

    /// <summary>
    /// Retrieves the object associated with the specified DataObject ID.
    /// </summary>
    /// <param name="objectId">The ID of the data object.</param>
    /// <param name="repositoryObject">The object associated with the specified DataObject ID.</param>
    /// <returns>True if the object was found; otherwise, false.</returns>
    public bool TryGetObject(RepositoryObjectId objectId, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject repositoryObject)
    {
      ThrowIf.Argument.IsNull(objectId, nameof(objectId));
      // Lookup uses an instance id with no context, so the object returned is not placed in this
      // object's context.
      return ConnectionDataAccess.TryGetObject<IReadOnlyRepositoryObject>(new InstanceId(objectId), out repositoryObject);
    }

    protected ProductInstanceId GetReferenceInOwnContext(ProductInstanceId id)
    {
      // Converting to the untyped id lets AppendToTop place this object's child context on top
      // before the result is wrapped back into a ProductInstanceId.
      InstanceId iid = id.AsUntyped();
      iid = iid.AppendToTop(ChildContextId);
      return new ProductInstanceId(in iid);
    }

    /// <summary>
    /// Retrieves identifiers with generated IDs for the specified reference, placed in the context of this object.
    /// </summary>
    /// <param name="id">The identifier of the referenced object.</param>
    /// <param name="count">The number of identifiers to generate.</param>
    /// <returns>A collection of identifiers with generated IDs.</returns>
    protected IEnumerable<ProductInstanceId> GetGeneratedCollectionReferenceIdsInOwnContext(ProductInstanceId id, uint count)
    {
      // The top object id is read once so every generated id derives from the same base; id itself
      // is never modified, since each pass starts over from id.AsUntyped().
      var top = id.TopObjectId;
      var context = ChildContextId;
      // A count of zero yields nothing. The method is an iterator, so no ids are built until the
      // caller enumerates the result.
      for (uint i = 0; i < count; ++i)
      {
        InstanceId iid = id.AsUntyped();
        // Each pass replaces the top id with its i-th generated variant; with count 3 the ids
        // carry generated indices 0, 1 and 2 on the same top object.
        iid = iid.ChangeTopId(top.WithGeneratedId(i));
        // The generated id is placed under this object's child context so the copies resolve in
        // the context this object opens, not in the context of the source id.
        iid=iid.AppendToTop(context);
        yield return new ProductInstanceId(iid);
      }
    }

    /// <summary>
    /// Retrieves a collection of repository objects with generated IDs from a collection of referenced repository objects.
    /// </summary>
    /// <typeparam name="TReference">The type of referenced repository objects.</typeparam>
    /// <param name="fieldId">The ID of the collection field.</param>
    /// <param name="count">The number of repository objects to generate IDs for.</param>
    /// <returns>A collection of repository objects with generated IDs.</returns>
    private IEnumerable<TReference> GetGeneratedCollectionReferencesInternal<TReference>(DataReferenceCollectionFieldId fieldId, uint count) where TReference : class, IRepositoryObject
    {
      // The child context is read once before iteration so every yielded object uses the same
      // context even if enumeration is deferred.
      var childContext = ChildContextId;
      // Each stored reference expands into count objects, so n references with count k yield n
      // times k objects, grouped by reference in stored order. Because this is an iterator, the
      // references are read when enumeration starts, not when the method is called.
      foreach (var id in ReadAccess().GetReferenceIds(Id.DataObjectId, fieldId))
      {
        // The inner loop runs count times per reference; with count 0 the outer loop still reads
        // the references but yields nothing.
        for (uint i = 0; i < count; ++i)
          yield return ConnectionDataAccess.GetObject<TReference>(new(id.WithGeneratedId(i), childContext));
      }
    }

    #endregion

    #endregion
  }
}
