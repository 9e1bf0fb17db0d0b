using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Represents access to a repository object with read or write permissions.</para>
/// </summary>
public interface IReadWriteRepositoryObject : IRepositoryObject
{
	/// <summary>
	/// <para>Returns an accessor to this repository object with read-only permissions.</para>
	/// </summary>
	public IReadOnlyRepositoryObject AsReadOnly();

	/// <summary>
	/// Gives access to the internals of the object with write permissions.
	/// </summary>
	public IRepositoryObjectReflection GetObjectReflection();
}

/// <summary>
/// <para>Represents access to a repository root object.</para>
/// </summary>
public interface IReadWriteRepositoryRootObject : IReadWriteRepositoryObject, IRepositoryRootObject
{
	/// <summary>
	/// <para>Returns an accessor to this repository object with read-only permissions.</para>
	/// </summary>
	public new IReadOnlyRepositoryRootObject AsReadOnly();
}

/// <summary>
/// <para>Represents access to a repository object internals that requires write permissions.</para>
/// </summary>
public interface IRepositoryObjectReflection : IReadOnlyRepositoryObjectReflection
{
	/// <summary>
	/// <para>Creates a new repository object using predefined actual values of changing.</para>
	/// </summary>
	/// <typeparam name="T">A type of a new repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	/// <returns>A new repository object.</returns>
	public T NewObject<T>() where T : class, IRepositoryObject;
	/// <summary>
	/// <para>Creates a new repository object using predefined actual values of changing with cloned values of <paramref name="cloneFrom"/>.</para>
	/// </summary>
	/// <typeparam name="T">A type of a new repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	/// <param name="cloneFrom">
	/// <para>
	/// A repository object to clone values from.
	/// All values referencing the same objects are copied as is, if its type contains in data model of the new repository object.
	/// </para>
	/// </param>
	/// <returns>A new repository object.</returns>
	public T NewObject<T>(IReadOnlyRepositoryObject cloneFrom) where T : class, IReadWriteRepositoryObject;
	
	/// <summary>
	/// <para>Sets a value to the specified field in the actual context with the actual actor of the current access.</para>
	/// </summary>
	/// <param name="field">An identifier of a field to set the value in.</param>
	/// <param name="value">A value to write.</param>
	public void SetValue<TValue>(DataValueFieldId field, TValue value);
	
	/// <summary>
	/// <para>Sets user input value to the specified instance field this object belongs to.</para>
	/// </summary>
	/// <param name="fieldId">A reference of the specified field.</param>
	/// <param name="value">A value to set to field and check.</param>
	/// <typeparam name="T">The runtime value type.</typeparam>
	public void SetInstanceValue<T>(InstanceFieldId fieldId, T value);
	
	/// <summary>
	/// <para>Sets user input transient value to the specified instance field this object belongs to.</para>
	/// </summary>
	/// <param name="fieldId">A reference of the specified field.</param>
	/// <param name="value">A value to set to field and check.</param>
	/// <typeparam name="T">The transient runtime value type.</typeparam>
	public void SetTransientInstanceValue<T>(InstanceFieldId fieldId, T value);

	/// <summary>
	/// <para>Sets null as the user defined value to the specified instance field of this object.</para>
	/// </summary>
	/// <param name="fieldId">A reference of the specified field.</param>
	public void ClearInstanceValue(InstanceFieldId fieldId);

	/// <summary>
	/// <para>Sets the unlock lock state to the specified instance field of this object.</para>
	/// </summary>
	/// <param name="fieldId">A reference of the specified field.</param>
	/// <param name="isOpened">The state to set.</param>
	public void SetInstanceValueOpened(InstanceFieldId fieldId, bool isOpened);
	
	/// <summary>
	/// <para>Sets a reference to another repository object as the value of <see cref="DataReferenceFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="referencedObject">An object to set to the specified field of this object.</param>
	/// <typeparam name="T">A type of a referenced repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	public void SetReferenceObject<T>(DataReferenceFieldId field, T? referencedObject) where T : class, IRepositoryObject;

	/// <summary>
	/// <para>Adds a reference to another repository object to <see cref="DataReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="referenceObject">An object to add to the specified field of this object.</param>
	/// <typeparam name="T">A type of a referenced repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	public void AddToReferenceCollection<T>(DataReferenceCollectionFieldId field,
		T referenceObject)
		where T : class, IRepositoryObject;
	
	/// <summary>
	/// <para>Removes the specified reference to another repository object from <see cref="DataReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="referenceObject">An object to remove from the specified field of this object.</param>
	/// <typeparam name="T">A type of a referenced repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	public void RemoveFromReferenceCollection<T>(DataReferenceCollectionFieldId field,
		T referenceObject)
		where T : class, IRepositoryObject;
	
	/// <summary>
	/// <para>Removes the specified reference to another repository object from <see cref="DataReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="referenceObjectId">An identifier of object to remove from the specified field of this object.</param>
	public void RemoveFromReferenceCollection(DataReferenceCollectionFieldId field,
		RepositoryObjectId referenceObjectId);

	/// <summary>
	/// <para>Adds a reference to another repository object to <see cref="TransientReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">
	/// A definition of the field with data model and type of the referenced object.
	/// The reference must point to an object within the same family accessor context.
	/// </param>
	/// <typeparam name="T">A type of a referenced repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	public T AddToReferenceCollection<T>(TransientReferenceCollectionFieldId field,
		T referenceObject)
		where T : class, IRepositoryObject;

	/// <summary>
	/// <para>Removes the specified reference to another repository object from <see cref="TransientReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="referenceObject">An object to remove from the specified field of this object.</param>
	/// <typeparam name="T">A type of a referenced repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	public bool RemoveFromReferenceCollection<T>(TransientReferenceCollectionFieldId field,
		T referenceObject)
		where T : class, IRepositoryObject;
	
	/// <summary>
	/// <para>Removes the specified reference to another repository object from <see cref="TransientReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="referencedId">An identifier of repository object to remove from the specified field of this object.</param>
	public bool RemoveFromReferenceCollection(TransientReferenceCollectionFieldId field,
		RepositoryObjectId referencedId);

	/// <summary>
	/// <para>Clears all references to another repository object from <see cref="TransientReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	public void ClearReferenceCollection(TransientReferenceCollectionFieldId field);

	/// <summary>
	///<para>Creates a new repository object and adds to the specified field.</para>
	/// </summary>
	/// <param name="ownerField">A definition of the field with data model and type of the new referenced object.</param>
	/// <typeparam name="T">A type of a referenced repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	public T NewObjectAtCollection<T>(DataReferenceCollectionFieldId ownerField)
		where T : class, IRepositoryObject;

	/// <summary>
	/// <para>Retrieves referenced by this object repository objects in <see cref="DataReferenceFieldId"/>.</para>
	/// </summary>
	/// <typeparam name="T">A base type of a referenced repository object. It is constrained to repository types.</typeparam>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <returns>Found repository objects.</returns>
	public IEnumerable<T> GetBackwardReferences<T>(DataReferenceFieldId field)
		where T : class, IRepositoryObject;
	
	/// <summary>
	/// <para>Retrieves referenced by this object repository objects in <see cref="DataReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <typeparam name="T">A base type of a referenced repository object. It is constrained to repository types.</typeparam>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <returns>Found repository objects.</returns>
	public IEnumerable<T> GetBackwardReferences<T>(DataReferenceCollectionFieldId field)
		where T : class, IRepositoryObject;

	/// <summary>
	/// Returns null when the field holds no reference; contextId selects the version context.
	/// </summary>
	public T? GetReferenceObject<T>
	(
		DataReferenceFieldId field,
		InstanceContextId? contextId = null
	) where T : class, IRepositoryObject;
	
	/// <summary>
	/// Enumerates the objects referenced from a persistent collection field.
	/// </summary>
	public IEnumerable<T> GetCollectionReferences<T>(DataReferenceCollectionFieldId field) where T : class, IRepositoryObject;
	
	/// <summary>
	/// Enumerates the objects referenced from a transient collection field.
	/// </summary>
	public IEnumerable<T> GetCollectionReferences<T>(TransientReferenceCollectionFieldId field) where T : class, IRepositoryObject;

	/// <summary>
	/// Enumerates the key and object pairs of a reference dictionary field.
	/// </summary>
	public IEnumerable<KeyValuePair<TKey, TValue>> GetDictionaryReferences<TKey, TValue>
	(DataReferenceDictionaryFieldId field)
		where TValue : class, IRepositoryObject;
	
	/// <summary>
	/// Returns false, leaving the out value possibly null, when the key is absent.
	/// </summary>
	public bool TryGetDictionaryReference<TKey, TValue>
	(DataReferenceDictionaryFieldId field, TKey key, [MaybeNullWhen(false)] out TValue value)
		where TValue : class, IRepositoryObject;

	/// <summary>
	/// Sets a single reference to an associated value as a key field of a specified reference collection.
	/// </summary>
	/// <param name="dictionaryFieldId">A reference of a specified dictionary to add a pair to.</param>
	/// <param name="key">A key of a pair associated with a specified value.</param>
	/// <param name="item">An associated value of a reference of pair to add.</param>
	/// <typeparam name="TValue">A base stand-alone type of an associated value.</typeparam>
	public void SetToReferenceDictionary<TKey, TValue>(DataReferenceDictionaryFieldId dictionaryFieldId,
		TKey key, TValue item)
		where TValue : class, IRepositoryObject;
	
	/// <summary>
	/// Removes a single reference to an associated value as a key field of a specified reference collection.
	/// </summary>
	/// <param name="dictionaryFieldId">A reference of a specified dictionary to remove the key from.</param>
	/// <param name="key">A key of a pair associated with a specified value.</param>
	public void RemoveFromReferenceDictionary<TKey>(
		DataReferenceDictionaryFieldId dictionaryFieldId,
		TKey key);

	/// <summary>
	/// <para>Retrieves the repository root which has a reference to this repository object.</para>
	/// </summary>
	/// <typeparam name="T">A type of a repository object. It must be defined in a models repository data model and all its dependencies.</typeparam>
	/// <exception cref="ObjectNotFoundException">When this repository object has no repository root.</exception>
	/// <exception cref="TooManyRootObjectsException">When this repository object has more than one repository root.</exception>
	public T GetRootObject<T>() where T : class, IRepositoryRootObject;
}
