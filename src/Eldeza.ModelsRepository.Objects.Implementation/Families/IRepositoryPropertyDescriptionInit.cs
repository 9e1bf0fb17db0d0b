/*
 * Adds to a property description an Init method that sets its field id, value type, name and
 * optional category.
 */
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

internal interface IRepositoryPropertyDescriptionInit : IRepositoryPropertyDescription
{
	void Init(
		DataValueFieldId propertyId,
		TypeDefinitionId propertyType,
		string name,
		string? categoryName = default);
}
