using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// Persistent reference collection; its Remove returns no result.
/// </summary>
public interface IReferenceCollection<TBase> : IReadOnlyCollection<TBase>
	where TBase : class, IRepositoryObject
{
	/// <summary>
	/// Creates a new object of the derived type and adds it to this collection.
	/// </summary>
	public TBaseInheritor New<TBaseInheritor>()
		where TBaseInheritor : class, TBase;

	/// <summary>
	/// Adds a reference to a specified item to this collection.
	/// </summary>
	/// <param name="item">An item to add to this collection.</param>
	public void Add(TBase item);

	/// <summary>
	/// Clears references from this collection.
	/// </summary>
	public void Clear();

	/// <summary>
	/// Checks whether the specified item is included to this collection.
	/// </summary>
	/// <param name="item">An item to check.</param>
	/// <returns>true if the item is found, false otherwise.</returns>
	public bool Contains(TBase item);
	
	/// <summary>
	/// Checks whether the specified item is included to this collection.
	/// </summary>
	/// <param name="repositoryObjectId">An identifier of an item to check.</param>
	/// <returns>true if the item is found, false otherwise.</returns>
	public bool Contains(RepositoryObjectId repositoryObjectId);

	/// <summary>
	/// Removes the reference to a specified item from this collection.
	/// </summary>
	/// <param name="item">An item to remove from this collection.</param>
	public void Remove(TBase item);

	/// <summary>
	/// Removes the reference to an item with a specified identifier from this collection.
	/// </summary>
	/// <param name="repositoryObjectId">An identifier of an item to remove from this collection.</param>
	public void Remove(RepositoryObjectId repositoryObjectId);
}
