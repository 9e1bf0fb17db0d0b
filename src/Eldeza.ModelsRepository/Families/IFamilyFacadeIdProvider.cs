using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// <para>Provides a <see cref="FamilyFacadeId"/>.</para>
/// </summary>
public interface IFamilyFacadeIdProvider
{
	/// <summary>
	/// Identifier used to resolve the facade type of a family.
	/// </summary>
	public FamilyFacadeId FacadeId { get; }
}
