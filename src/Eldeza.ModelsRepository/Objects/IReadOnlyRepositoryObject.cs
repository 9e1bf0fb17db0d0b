using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Represents access to a repository object with read-only permissions.</para>
/// </summary>
public interface IReadOnlyRepositoryObject : IRepositoryObject
{
	/// <summary>
	/// Gives read-only access to the object internals.
	/// </summary>
	public IReadOnlyRepositoryObjectReflection GetObjectReflection();
}

/// <summary>
/// <para>Represents access to a repository object internals.</para>
/// </summary>
public interface IReadOnlyRepositoryObjectReflection
{
	/// <summary>
	/// Identifier of the inspected object.
	/// </summary>
	public InstanceId Id { get; }

	/// <summary>
	/// <para>Provides a data associated with the type of this repository object.</para>
	/// </summary>
	public IDataDescriptor DataDescriptor { get; }
	
	/// <summary>
	///<para>Retrieves graph root objects that refer to this object.</para>
	/// </summary>
	/// <typeparam name="TRoot">A type of repository roots to search for.</typeparam>
	/// <returns>An enumeration of repository roots containing this object.</returns>
	public IEnumerable<TRoot> GetRootObjects<TRoot>() where TRoot : class, IRepositoryRootObject;
	
	/// <summary>
	///<para>Returns instance values of this object as a set of tuples of values and their field names.</para>
	/// <para>This method is intended for internal library usage only.</para>
	/// </summary>
	/// <returns>A dictionary with field names as keys and instance values as values in read only mode.</returns>
	public ReadOnlyDictionary<InstanceFieldId, IDataField> GetCurrentContextInstanceValues();
	
	/// <summary>
	/// <para>Returns a set of fields that are not locked in context of an owner models repository write access object.</para>
	/// </summary>
	/// <returns>A set of fields that are not locked.</returns>
	public ReadOnlySet<InstanceFieldId> GetCurrentContextOpenedFields();
	
	/// <returns>The value of the specified field in the actual context with the actual actor of the current access.</returns>
	public TValue GetValue<TValue>(DataValueFieldId field);

	/// <summary>
	/// <para>Retrieves the repository root which has a reference to this repository object.</para>
	/// </summary>
	/// <exception cref="ObjectNotFoundException">When this repository object has no repository root.</exception>
	/// <exception cref="TooManyRootObjectsException">When this repository object has more than one repository root.</exception>
	public IReadOnlyRepositoryRootObject GetRootObject();

	/// <summary>
	/// Tries to obtain the object by the specified identifier that is accessible from this object.
	/// </summary>
	/// <param name="objectId">An identifier of a repository object.</param>
	/// <param name="repositoryObject">An accessor to a repository object with read-only permissions.</param>
	public bool TryGetObject(RepositoryObjectId objectId,
		[MaybeNullWhen(false)] out IReadOnlyRepositoryObject repositoryObject);

	/// <summary>
	/// <para>Checks whether this object belongs to the same models repository access as another one.</para>
	/// </summary>
	/// <param name="otherObject">An object to check.</param>
	/// <exception cref="ArgumentException">If <paramref name="otherObject"/> is null or is not <see cref="IRepositoryObjectReflection"/>.</exception>
	public bool BelongToSameRepositoryConnection(IReadOnlyRepositoryObjectReflection otherObject);

	/// <summary>
	/// Token of the connection this object belongs to.
	/// </summary>
	public IRepositoryConnectionToken ConnectionToken { get; }
	
	/// <summary>
	/// <para>Retrieves a referenced by this object repository object in <see cref="DataReferenceFieldId"/>.</para>
	/// </summary>
	/// <typeparam name="T">A base type of a referenced repository object. It is constrained to repository types.</typeparam>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <param name="contextId">A context to retrieve values from. It defines available reference values. Use it for versioning. This parameter is optional.</param>
	/// <returns>Found repository object.</returns>
	public T GetReadOnlyReferenceObject<T>
	(
		DataReferenceFieldId field,
		InstanceContextId? contextId = null
	)
		where T : class, IReadOnlyRepositoryObject;

	/// <summary>
	/// Enumerates the objects referenced from a collection field in read-only form.
	/// </summary>
	public IEnumerable<T> GetReadOnlyCollectionReferences<T>(DataReferenceCollectionFieldId field)
		where T : class, IReadOnlyRepositoryObject;

	/// <summary>
	/// Determines if a collection in the specified field contains a reference to the specified repository object.
	/// </summary>
	/// <param name="field">An identifier of a data field to check its' reference collection.</param>
	/// <param name="itemObject">A repository object to find in a data field.</param>
	/// <typeparam name="T">Type of objects to be found.</typeparam>
	/// <returns>true when the specified repository object is found in the data field, false otherwise.</returns>
	/// <exception cref="ArgumentException">If <typeparamref name="T"/> is predefined type except <see cref="IRepositoryObject"/>.</exception>
	/// <exception cref="InvalidParameterException">If the specified type doesn't match to value type of the specified field.</exception>
	public bool ContainsInReferenceCollection<T>(DataReferenceCollectionFieldId field, T itemObject)
		where T : class, IRepositoryObject;

    /// <summary>
    /// Checks membership by identifier, so no object accessor is needed.
    /// </summary>
    public bool ContainsInReferenceCollection(DataReferenceCollectionFieldId field,
		RepositoryObjectId repositoryObjectId);

	/// <summary>
	/// Same check as above for a transient collection field.
	/// </summary>
	public bool ContainsInReferenceCollection(TransientReferenceCollectionFieldId field,
		RepositoryObjectId repositoryObjectId);

    /// <returns>The number of items in the specified reference collection.</returns>
	public int LengthOfReferenceCollection(DataReferenceCollectionFieldId field);
	
	/// <returns>The number of items in the specified reference collection.</returns>
	public int LengthOfReferenceCollection(TransientReferenceCollectionFieldId field);

	/// <summary>
	/// <para>Returns a collection of dictinonary references of keys and values of a specified type.</para>
	/// </summary>
	/// <param name="field">
	/// An identifier of a dictionary to get values from. It is considered type of <see cref="DataReferenceDictionaryFieldId"/>
	/// </param>
	/// <typeparam name="TKey">A type of keys.</typeparam>
	/// <typeparam name="TValue">A type of repository predefinedObject that should be a dictionary item.</typeparam>
	/// <returns>A collection of dictionary references.</returns>
	public IEnumerable<KeyValuePair<TKey, TValue>> GetReadOnlyDictionaryReferences<TKey, TValue>
	(DataReferenceDictionaryFieldId field)
		where TValue : class, IReadOnlyRepositoryObject;
	
		/// <summary>
	/// <para>Returns a collection of references to repository objects of a specified type in a specified dictionary.</para>
	/// </summary>
	/// <param name="field">
	/// An identifier of a dictionary to get values from. It is considered type of <see cref="DataReferenceDictionaryFieldId"/>
	/// </param>
	/// <typeparam name="TValue">A type of repository predefinedObject that should be a dictionary item.</typeparam>
	/// <returns>A collection of dictionary references.</returns>
	public IEnumerable<TValue> GetReadOnlyDictionaryReferenceValues<TValue>(DataReferenceDictionaryFieldId field)
		where TValue : class, IReadOnlyRepositoryObject;

	/// <summary>
	/// <para>Returns a count of value keys in the specified dictionary.</para>
	/// </summary>
	/// <param name="field">
	/// An identifier of a dictionary is considered type of <see cref="DataReferenceDictionaryFieldId"/>.
	/// </param>
	public int GetDictionaryReferencesCount(DataReferenceDictionaryFieldId field);

	/// <summary>
	/// <para>Retrieves referenced by this object repository objects in <see cref="DataReferenceFieldId"/>.</para>
	/// </summary>
	/// <typeparam name="T">A base type of a referenced repository object. It is constrained to repository types.</typeparam>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <returns>Found repository objects.</returns>
	public IEnumerable<T> GetReadOnlyBackwardReferences<T>(DataReferenceFieldId field)
		where T : class, IReadOnlyRepositoryObject;
	
	/// <summary>
	/// <para>Retrieves referenced by this object repository objects in <see cref="DataReferenceCollectionFieldId"/>.</para>
	/// </summary>
	/// <typeparam name="T">A base type of a referenced repository object. It is constrained to repository types.</typeparam>
	/// <param name="field">A definition of the field with data model and type of the referenced object.</param>
	/// <returns>Found repository objects.</returns>
	public IEnumerable<T> GetReadOnlyBackwardReferences<T>(DataReferenceCollectionFieldId field)
		where T : class, IReadOnlyRepositoryObject;
}
