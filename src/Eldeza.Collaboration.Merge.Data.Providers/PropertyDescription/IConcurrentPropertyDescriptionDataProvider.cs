/*
 * Contract for property description data, found from a family description and a value field id
 * through a merge repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;

public interface IConcurrentPropertyDescriptionDataProvider
{
	IPropertyDescriptionData GetData(
		IFamilyDescription familyDescription,
		DataValueFieldId dataFieldId,
		IMergeRepositoryReadAccess readAccess);
}
