/*
 * Contract for custom family description data. It is taken either from the description object,
 * with no read access, or from a model id through a repository read access.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

public interface IConcurrentCustomFamilyDescriptionDataProvider
{
	ICustomFamilyDescriptionData GetData(
		IReadOnlyCustomFamilyDescription familyDescription);
	
	ICustomFamilyDescriptionData GetData(
		ModelId modelId, IRepositoryReadAccess readAccess);
}
