/*
 * Contract for custom family property description data. The property id overload takes a
 * repository read access, while the overload taking a family description and a value field id
 * takes a merge repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;

public interface IConcurrentCustomFamilyPropertyDescriptionDataProvider
{
	ICustomFamilyPropertyDescriptionData GetData(
		RepositoryObjectId propertyId, IRepositoryReadAccess readAccess);

	ICustomFamilyPropertyDescriptionData GetData(
		IReadOnlyCustomFamilyDescription familyDescription,
		DataValueFieldId fieldId,
		IMergeRepositoryReadAccess readAccess);
}
