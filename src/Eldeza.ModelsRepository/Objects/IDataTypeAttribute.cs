namespace Eldeza.ModelsRepository.Objects;

/// <summary>
/// <para>Provides a data model name associated with a repository object type.</para>
/// </summary>
public interface IDataTypeAttribute
{
	/// <summary>
	/// <para>A name of data associated with a repository object type.</para>
	/// </summary>
	public string DataName { get; }
}
