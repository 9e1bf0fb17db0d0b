/*
 * Common family description, which ICustomFamilyDescriptionData extends with a model identifier.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

public interface IFamilyDescriptionData
{
	/// <summary>
	/// Тип объекта семейства.
	/// </summary>
	public Type FamilyType { get; }

	FamilyFacadeId FacadeId { get; }

	string Name { get; }
}
