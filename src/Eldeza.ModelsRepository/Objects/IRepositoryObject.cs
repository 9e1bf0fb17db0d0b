using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Represents an entry that is stored in a repository.</para>
/// </summary>
public interface IRepositoryObject
{
	/// <summary>
	/// <para>An identifier of this repository object.</para>
	/// </summary>
	public InstanceId Id { get; }
	
}
