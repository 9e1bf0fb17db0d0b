using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// <para>Provides a repository object property identifier.</para>
/// </summary>
public interface IPropertyIdProvider
{
	/// <summary>
	/// Identifier of the property.
	/// </summary>
	public DataValueFieldId PropertyId { get; }
}
