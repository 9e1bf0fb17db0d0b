using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// Reference dictionary of repository objects; the indexer setter writes a reference.
/// </summary>
public interface IReferenceDictionary<TKey, TRepositoryObject> : IReadOnlyDictionary<TKey, TRepositoryObject>
	where TRepositoryObject : class, IRepositoryObject
{
	/// <summary>
	/// Creates a new object of the derived type under the given key.
	/// </summary>
	public TRepositoryObjectInheritor New<TRepositoryObjectInheritor>(TKey key)
		where TRepositoryObjectInheritor : class, TRepositoryObject;

	/// <summary>
	/// Gets an item defined by a specified key or sets a new one as the value of the specified key.
	/// </summary>
	/// <param name="key">A key of an item.</param>
	/// <exception cref="KeyNotFoundException">If the dictionary doesn't contain a specified key while getter is performing.</exception>
	public new TRepositoryObject this[TKey key] { get; set; }

	/// <summary>
	/// Removes a single reference to an associated value as a key field of a specified reference collection.
	/// </summary>
	/// <param name="key">A key of a pair associated with a value to remove from this collection.</param>
	public void Remove(TKey key);
}
