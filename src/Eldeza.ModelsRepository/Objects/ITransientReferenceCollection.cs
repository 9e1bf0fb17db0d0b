using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// Transient reference collection; unlike the persistent one, Remove reports success as a bool.
/// </summary>
public interface ITransientReferenceCollection<TBase> : IReadOnlyCollection<TBase>
	where TBase : class, IRepositoryObject
{
	/// <summary>
	/// Returns the added item with its own static type.
	/// </summary>
	public TItem Add<TItem>(TItem item)
		where TItem : class, TBase;

	/// <summary>
	/// Clears all references to another repository object from <see cref="TransientReferenceCollectionFieldId"/>.
	/// </summary>
	public void Clear();

	/// <summary>
	/// <para>Removes a specified family from this family accessor context.</para>
	/// </summary>
	/// <param name="item">A family to remove from a specified family collection.</param>
	/// <returns>Returns whether the family has been successfully removed.</returns>
	public bool Remove(TBase item);
	
	/// <summary>
	/// Removes an item by identifier and returns false when it is not found.
	/// </summary>
	public bool Remove(RepositoryObjectId referencedId);

	/// <summary>
	/// Checks membership by identifier.
	/// </summary>
	public bool ContainsFamily(RepositoryObjectId repositoryObjectId);
}
